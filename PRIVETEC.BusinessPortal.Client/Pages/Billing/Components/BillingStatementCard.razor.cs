/*
 * Builds a billing statement card by writing the Blazor render tree in code rather than markup.
 * BuildRenderTree wraps everything in a MudPaper whose child content is RenderStatement.
 * RenderStatement reads the selected statement from StateModel and the selected business from the
 * injected BusinessState, and uses both to decide which charge sections appear. Charge tables come
 * from one generic helper that takes a title, the items and pairs of column header and value
 * selector; total rows and text go through smaller helpers. Each helper opens its own region, so
 * its inner sequence numbers can restart at zero without clashing with the caller's.
 */
using PRIVETEC.BusinessPortal.Client.State;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Enums.Garridex.Billing;
using PRIVETEC.Shared.Models.Billing;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Pages.Billing.Components;

public class BillingStatementCard : SessionStateComponent
{
    /// <summary>
    /// Read only to check whether the selected business has an accountant, which decides if the
    /// payroll sections are shown.
    /// </summary>
    [Inject]
    public IState<BusinessState> BusinessState { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-5");
        builder.AddComponentParameter(2, "Elevation", 8);
        // The method group needs an explicit RenderFragment cast because the parameter value is
        // passed as object.
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)RenderStatement);
        builder.CloseComponent();
    }

    private void RenderStatement(RenderTreeBuilder builder)
    {
        var statement = StateModel.BillingData.SelectedBillingStatement;
        // When no statement is selected the paper still renders, but it stays empty.
        if (statement == null)
        {
            return;
        }

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mb-12");
        RenderText(builder, 2, Typo.subtitle1, "Billing Month");
        // A missing billing month passes null text, so the label is shown with no month under it.
        RenderText(builder, 3, Typo.subtitle1, statement.BillingMonth?.ToString("MMMM, yyyy"));
        builder.CloseElement();

        // Only the merchant sections depend on BilledBy being Garridex; payroll visibility is
        // decided separately below.
        if (statement.BilledBy == BilledBy.Garridex)
        {
            // Each section gets its own outer sequence number (4, 5, 6, ...) because the helper
            // scopes everything else inside a region.
            RenderChargeSection<MerchantDiscountChargeModel>(builder, 4, "Merchant Discount Fees", statement.MerchantDiscountCharges,
                ("MID", c => c.MID),
                ("Category", c => c.Category),
                ("Discount Rate", c => c.DiscountRate.ToString("P")),
                ("Discount Fee", c => c.DiscountFee.ToString("C")),
                ("Volume", c => c.Volume.ToString("C")),
                ("Transactions", c => c.Transactions),
                ("Charge", c => c.Charge.ToString("C")));

            RenderChargeSection<MerchantFeeChargeModel>(builder, 5, "Merchant Additional Fees", statement.MerchantFeeCharges,
                ("MID", c => c.MID),
                ("Type", c => c.Category),
                ("Description", c => c.Description),
                ("Fee", c => c.Fee.ToString("C")),
                ("Discount", c => c.Discount.ToString("C")),
                ("Units", c => c.Units),
                ("Charge", c => c.Charge.ToString("C")));

            RenderChargeSection<MerchantMinimumChargeModel>(builder, 6, "Merchant Minimum Fees", statement.MerchantMinimumCharges,
                ("MID", c => c.MID),
                ("Minimum Met", c => c.MinimumMet),
                ("Minimum", c => c.Minimum.ToString("C")),
                ("Charge", c => c.Charge.ToString("C")));
        }

        // SelectedBusiness may be null, and then hasAccountant is false.
        var hasAccountant = BusinessState.Value.SelectedBusiness?.AccountantPId != null;
        // Payroll sections show when there is no accountant, or when the accountant did the
        // billing. For example, with an accountant and BilledBy Garridex they are hidden, while
        // the payroll minimum and the totals below still render.
        if (!hasAccountant || statement.BilledBy == BilledBy.Accountant)
        {
            RenderChargeSection<PayrollChargeModel>(builder, 7, "Payroll Fees", statement.PayrollCharges,
                ("Category", c => c.Category),
                ("Rate", c => c.Rate.ToString("C")),
                ("Total", c => c.Total),
                ("Charge", c => c.Charge.ToString("C")));

            // A null list makes the lifted comparison false, so this section is skipped when the
            // list is null or empty, unlike the other sections, which render a table either way.
            if (statement.PayrollNextDayCharges?.Count > 0)
            {
                RenderChargeSection<PayrollNextDayChargeModel>(builder, 8, "Next-day Payroll Fees", statement.PayrollNextDayCharges,
                    ("Payday", c => c.Payday?.ToString("MMM dd, yyyy")),
                    ("Payroll Id", c => c.PayrollId),
                    ("Rate", c => c.Rate.ToString("C")),
                    ("Total", c => c.Total),
                    ("Charge", c => c.Charge.ToString("C")));
            }

            RenderChargeSection<PayrollFeeChargeModel>(builder, 9, "Payroll Additional Fees", statement.PayrollFeeCharges,
                ("Type", c => c.Category),
                ("Description", c => c.Description),
                ("Fee", c => c.Fee.ToString("C")),
                ("Discount", c => c.Discount.ToString("C")),
                ("Units", c => c.Units),
                ("Charge", c => c.Charge.ToString("C")));
        }

        // Sequence numbers jump to 10 and then 20 so the fixed elements stay distinct from the
        // conditional sections numbered 4 to 9.
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "mb-12");
        RenderText(builder, 12, Typo.subtitle1, "Payroll Minimum");
        // Shown whatever the billing party is; a null minimum leaves the value blank.
        RenderText(builder, 13, Typo.subtitle1, statement.PayrollMinimum?.ToString("C"));
        builder.CloseElement();

        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "mt-5 mb-5");
        RenderText(builder, 22, Typo.subtitle1, "Totals");
        builder.OpenComponent<MudDivider>(23);
        builder.AddComponentParameter(24, "Class", "mt-1 mb-4");
        builder.CloseComponent();
        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "d-flex justify-start");
        builder.OpenComponent<MudStack>(27);
        // The stack content has its own builder, so its sequence numbers start again at 0.
        builder.AddComponentParameter(28, "ChildContent", (RenderFragment)(stack =>
        {
            RenderTotalRow(stack, 0,
                label => label.AddContent(0, "Merchant Subtotal:"),
                value => value.AddContent(0, statement.MerchantSubtotal.ToString("C")));
            RenderTotalRow(stack, 1,
                label => label.AddContent(0, "Payroll Subtotal:"),
                value => value.AddContent(0, statement.PayrollSubtotal.ToString("C")));
            RenderTotalRow(stack, 2,
                label => label.AddContent(0, "Credits:"),
                value => value.AddContent(0, statement.Credits.ToString("C")));
            stack.OpenComponent<MudDivider>(3);
            stack.AddComponentParameter(4, "Class", "my-2");
            stack.CloseComponent();
            // The label uses raw markup for bold text, while the value builds a b element around
            // the formatted amount.
            RenderTotalRow(stack, 5,
                label => label.AddMarkupContent(0, "<b>Total:</b>"),
                value =>
                {
                    value.OpenElement(0, "b");
                    value.AddContent(1, statement.Total.ToString("C"));
                    value.CloseElement();
                });
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Each column pairs a header with a selector returning object, so numbers can be preformatted
    /// strings while other values are passed as they are and rendered as text by AddContent.
    /// </summary>
    private static void RenderChargeSection<TItem>(RenderTreeBuilder builder, int sequence, string title, IEnumerable<TItem>? items,
        params (string Header, Func<TItem, object?> Value)[] columns)
    {
        // The region lets repeated calls reuse sequences 0 to 11 without conflicting with each
        // other or with the caller.
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mb-12");
        RenderText(builder, 2, Typo.body1, title);
        builder.OpenComponent<MudDivider>(3);
        builder.AddComponentParameter(4, "Class", "mt-1 mb-4");
        builder.CloseComponent();
        builder.OpenComponent<MudTable<TItem>>(5);
        // Items is handed to MudTable unchanged, including when it is null.
        builder.AddComponentParameter(6, "Items", items);
        builder.AddComponentParameter(7, "Elevation", 0);
        builder.AddComponentParameter(8, "Dense", true);
        builder.AddComponentParameter(9, "Hover", false);
        builder.AddComponentParameter(10, "HeaderContent", (RenderFragment)(header =>
        {
            // One MudTh is emitted per column, in the order the columns were passed, so headers
            // line up with the cells in RowTemplate.
            foreach (var column in columns)
            {
                header.OpenComponent<MudTh>(0);
                header.AddComponentParameter(1, "Class", "");
                header.AddComponentParameter(2, "ChildContent", (RenderFragment)(cell => cell.AddContent(0, column.Header)));
                header.CloseComponent();
            }
        }));
        // The row template is a function of the item: for each row MudTable supplies the item, and
        // each column's selector is applied to it.
        builder.AddComponentParameter(11, "RowTemplate", (RenderFragment<TItem>)(item => row =>
        {
            foreach (var column in columns)
            {
                row.OpenComponent<MudTd>(0);
                row.AddComponentParameter(1, "Class", "");
                // The selector runs when the cell renders, capturing the current column and item.
                row.AddComponentParameter(2, "ChildContent", (RenderFragment)(cell => cell.AddContent(0, column.Value(item))));
                row.CloseComponent();
            }
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Lays out a label and a value on one line, with the spacer pushing the value to the right
    /// edge.
    /// </summary>
    private static void RenderTotalRow(RenderTreeBuilder builder, int sequence, RenderFragment label, RenderFragment value)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-center gap-5");
        RenderText(builder, 2, Typo.subtitle1, label);
        builder.OpenComponent<MudSpacer>(3);
        builder.CloseComponent();
        RenderText(builder, 4, Typo.body1, value);
        builder.CloseElement();
        builder.CloseRegion();
    }

    private static void RenderText(RenderTreeBuilder builder, int sequence, Typo typo, string? text)
    {
        // Wraps a plain string in a fragment so both overloads share the same MudText rendering.
        RenderText(builder, sequence, typo, content => content.AddContent(0, text));
    }

    private static void RenderText(RenderTreeBuilder builder, int sequence, Typo typo, RenderFragment content)
    {
        // A region scopes the 0 to 2 sequences here, because this helper is called many times with
        // different outer sequences.
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", typo);
        builder.AddComponentParameter(2, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
