/*
 * Renders a transaction search form that edits a caller-supplied QueryTransactionsRequest in
 * place. Each field reads its value from Request, and its ValueChanged callback writes straight
 * back to the same property. The date limits are computed properties over Request's start and end
 * dates, so each re-render after an edit narrows the other pickers to a window of at most 31 days
 * that ends no later than today. The range picker and the two single-date pickers share the same
 * two Request fields and stay in step through re-rendering. At the bottom, a submit button
 * receives the same Request and the caller's OnSubmitAsync callback.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.RazorLib.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.Shared.RazorLib.Merchant.Transactions.Forms;

public class QueryRequestForm : ComponentBase
{
    /// <summary>
    /// Edited in place and never replaced. The callbacks assign its properties directly, which only
    /// compiles for a reference type, so the parent holding this instance sees every change without
    /// needing a callback of its own.
    /// </summary>
    [Parameter, EditorRequired] public QueryTransactionsRequest Request { get; set; } = null!;
    [Parameter, EditorRequired] public Func<Task> OnSubmitAsync { get; set; } = null!;
    [Parameter, EditorRequired] public string ButtonText { get; set; } = string.Empty;
    /// <summary>
    /// When true, the three cardholder fields are not rendered. Any values Request already holds
    /// for them are left untouched and still reach the submit button.
    /// </summary>
    [Parameter] public bool HideCardholder { get; set; } = false;

    /// <summary>
    /// Start may be at most 31 days before the chosen end. With no end chosen, there is no lower
    /// limit.
    /// </summary>
    private DateOnly? StartMinimumDate => Request.SearchEndDate != null ? Request.SearchEndDate.Value.AddDays(-31) : null;
    /// <summary>
    /// Start may not pass the chosen end, or today when no end is set.
    /// </summary>
    private DateOnly? StartMaximumDate => Request.SearchEndDate != null ? Request.SearchEndDate : DateTime.Today.ToDateOnly();
    /// <summary>
    /// End may not precede start, and has no lower limit while start is unset.
    /// </summary>
    private DateOnly? EndMinimumDate => Request.SearchStartDate;
    /// <summary>
    /// Takes the earlier of start plus 31 days and today. With no start, the lifted comparison
    /// against null is false, so today is used. For example, a start 40 days ago gives start+31,
    /// which is nine days ago. A start 10 days ago gives a date 21 days ahead, which is not earlier
    /// than today, so today wins.
    /// </summary>
    private DateOnly? EndMaximumDate => ((Request.SearchStartDate != null ? Request.SearchStartDate.Value.AddDays(31) : null) < DateTime.Today.ToDateOnly()) ? (Request.SearchStartDate != null ? Request.SearchStartDate.Value.AddDays(31) : null) : DateTime.Today.ToDateOnly();

    /// <summary>
    /// Adapts MudBlazor's DateTime-based DateRange to the two DateOnly fields on Request, with no
    /// state of its own.
    /// </summary>
    private MudBlazor.DateRange SearchRange
    {
        get
        {
            var start = Request.SearchStartDate != null ? Request.SearchStartDate.Value.ToDateTimeZeroed() : (DateTime?)null;
            var end = Request.SearchEndDate != null ? Request.SearchEndDate.Value.ToDateTimeZeroed() : (DateTime?)null;
            return new MudBlazor.DateRange(start, end);
        }
        set
        {
            // Both ends are written on every change. Clearing the range therefore nulls start and
            // end together, and a range with a missing end leaves that end null.
            Request.SearchStartDate = value.Start != null ? value.Start.Value.ToDateOnly() : null;
            Request.SearchEndDate = value.End != null ? value.End.Value.ToDateOnly() : null;
        }
    }

    /// <summary>
    /// The items offered are all non-null enum values.
    /// </summary>
    private static string CardTypeDisplay(CardType? cardType) => ((Enum)cardType!).Description();

    private static string CardBrandDisplay(CardBrand? cardBrand) => ((Enum)cardBrand!).Description();

    /// <summary>
    /// Written by hand against RenderTreeBuilder. Each integer argument is a sequence number Blazor
    /// uses to match frames between renders. They are literals that rise through the method and
    /// must stay unique, so a new field needs fresh numbers rather than reused or computed ones.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.OpenComponent<MudBlazor.MudGrid>(1);
        // Each field sits in its own MudItem. xs 12 makes it full width on small screens, and md 6
        // puts two per row from medium width up. The transaction id and the range picker have no
        // md value, so they span the full row.
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudBlazor.MudItem>(3);
            grid.AddComponentParameter(4, "xs", 12);
            grid.AddAttribute(5, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<TextField>(6);
                item.AddComponentParameter(7, "Label", "Transaction Id");
                item.AddComponentParameter(8, "Clearable", true);
                item.AddComponentParameter(9, "Value", Request.TransactionId);
                // Creating the callback with this as receiver makes the component re-render after
                // the assignment. That re-render recomputes the date and amount limits handed to
                // the other fields.
                item.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { Request.TransactionId = value; }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(11, "\n        ");

            grid.OpenComponent<MudBlazor.MudItem>(12);
            grid.AddComponentParameter(13, "xs", 12);
            grid.AddAttribute(14, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<DateRangePicker>(15);
                item.AddComponentParameter(16, "Label", "Search Range");
                // The range picker takes the outer limits: the earliest start the chosen end
                // allows and the latest end the chosen start allows, converted to DateTime. A null
                // limit passes through as null.
                item.AddComponentParameter(17, "MinimumDate", StartMinimumDate?.ToDateTimeZeroed());
                item.AddComponentParameter(18, "MaximumDate", EndMaximumDate?.ToDateTimeZeroed());
                item.AddComponentParameter(19, "DateFormat", "MMM dd, yyyy");
                item.AddComponentParameter(20, "Clearable", true);
                // Reads through SearchRange, so it reflects edits made in the separate start and
                // end pickers below, and they reflect edits made here.
                item.AddComponentParameter(21, "Value", SearchRange);
                item.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<MudBlazor.DateRange>(this, value => { SearchRange = value; }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(23, "\n        ");

            grid.OpenComponent<MudBlazor.MudItem>(24);
            grid.AddComponentParameter(25, "md", 6);
            grid.AddComponentParameter(26, "xs", 12);
            grid.AddAttribute(27, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<DateOnlyPicker>(28);
                item.AddComponentParameter(29, "Label", "Start Date");
                item.AddComponentParameter(30, "DateFormat", "MMM dd, yyyy");
                // Same limits as the range picker's lower side, plus the upper limit from
                // StartMaximumDate, so start can never be set after end.
                item.AddComponentParameter(31, "MinimumDate", StartMinimumDate);
                item.AddComponentParameter(32, "MaximumDate", StartMaximumDate);
                item.AddComponentParameter(33, "Clearable", true);
                item.AddComponentParameter(34, "Value", Request.SearchStartDate);
                item.AddComponentParameter(35, "ValueChanged", EventCallback.Factory.Create<DateOnly?>(this, value => { Request.SearchStartDate = value; }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(36, "\n        ");

            grid.OpenComponent<MudBlazor.MudItem>(37);
            grid.AddComponentParameter(38, "md", 6);
            grid.AddComponentParameter(39, "xs", 12);
            grid.AddAttribute(40, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<DateOnlyPicker>(41);
                item.AddComponentParameter(42, "Label", "End Date");
                item.AddComponentParameter(43, "DateFormat", "MMM dd, yyyy");
                // End is held between start and the earlier of start+31 and today.
                item.AddComponentParameter(44, "MinimumDate", EndMinimumDate);
                item.AddComponentParameter(45, "MaximumDate", EndMaximumDate);
                item.AddComponentParameter(46, "Clearable", true);
                item.AddComponentParameter(47, "Value", Request.SearchEndDate);
                item.AddComponentParameter(48, "ValueChanged", EventCallback.Factory.Create<DateOnly?>(this, value => { Request.SearchEndDate = value; }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(49, "\n        ");

            grid.OpenComponent<MudBlazor.MudItem>(50);
            grid.AddComponentParameter(51, "md", 6);
            grid.AddComponentParameter(52, "xs", 12);
            grid.AddAttribute(53, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<NumericField>(54);
                item.AddComponentParameter(55, "Label", "Min Amount");
                // Min can never exceed the current max, and the floor of zero keeps it
                // non-negative. While max is unset, null is passed and min has no ceiling.
                item.AddComponentParameter(56, "MaxValue", Request.MaxAmount);
                item.AddComponentParameter(57, "IsCurrency", true);
                item.AddComponentParameter(58, "Clearable", true);
                item.AddComponentParameter(59, "MinValue", (decimal?)0m);
                item.AddComponentParameter(60, "Value", Request.MinAmount);
                item.AddComponentParameter(61, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => { Request.MinAmount = value; }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(62, "\n        ");

            grid.OpenComponent<MudBlazor.MudItem>(63);
            grid.AddComponentParameter(64, "md", 6);
            grid.AddComponentParameter(65, "xs", 12);
            grid.AddAttribute(66, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<NumericField>(67);
                item.AddComponentParameter(68, "Label", "Max Amount");
                // An unset minimum counts as zero here, so the floor is always a number. A min of
                // 25 gives a floor of 25, and no min gives a floor of 0.
                item.AddComponentParameter(69, "MinValue", (decimal?)Request.MinAmount.GetValueOrDefault());
                item.AddComponentParameter(70, "IsCurrency", true);
                item.AddComponentParameter(71, "Clearable", true);
                item.AddComponentParameter(72, "Value", Request.MaxAmount);
                item.AddComponentParameter(73, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => { Request.MaxAmount = value; }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(74, "\n        ");

            grid.OpenComponent<MudBlazor.MudItem>(75);
            grid.AddComponentParameter(76, "md", 6);
            grid.AddComponentParameter(77, "xs", 12);
            grid.AddAttribute(78, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<DropdownControl<CardType?>>(79);
                item.AddComponentParameter(80, "Label", "Card Type");
                // Offers every defined CardType value, converted to nullable to match
                // DropdownControl<CardType?>, so the cleared state can be held as null. The list
                // is rebuilt on each render.
                item.AddComponentParameter(81, "Items", Enum.GetValues<CardType>().Cast<CardType?>().ToList());
                item.AddComponentParameter(82, "DisplayFunc", new Func<CardType?, string>(CardTypeDisplay));
                item.AddComponentParameter(83, "Clearable", true);
                item.AddComponentParameter(84, "Value", Request.CardType);
                item.AddComponentParameter(85, "ValueChanged", EventCallback.Factory.Create<CardType?>(this, value => { Request.CardType = value; }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(86, "\n        ");

            grid.OpenComponent<MudBlazor.MudItem>(87);
            grid.AddComponentParameter(88, "md", 6);
            grid.AddComponentParameter(89, "xs", 12);
            grid.AddAttribute(90, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<DropdownControl<CardBrand?>>(91);
                item.AddComponentParameter(92, "Label", "Card Brand");
                // Same pattern as the card type list, over every defined CardBrand value.
                item.AddComponentParameter(93, "Items", Enum.GetValues<CardBrand>().Cast<CardBrand?>().ToList());
                item.AddComponentParameter(94, "DisplayFunc", new Func<CardBrand?, string>(CardBrandDisplay));
                item.AddComponentParameter(95, "Clearable", true);
                item.AddComponentParameter(96, "Value", Request.CardBrand);
                item.AddComponentParameter(97, "ValueChanged", EventCallback.Factory.Create<CardBrand?>(this, value => { Request.CardBrand = value; }));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            // The cardholder fields use sequence numbers of their own, so toggling HideCardholder
            // adds or removes just these frames without disturbing the fields above.
            if (!HideCardholder)
            {
                grid.OpenComponent<MudBlazor.MudItem>(98);
                grid.AddComponentParameter(99, "md", 6);
                grid.AddComponentParameter(100, "xs", 12);
                grid.AddAttribute(101, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<TextField>(102);
                    item.AddComponentParameter(103, "Label", "First Name");
                    item.AddComponentParameter(104, "Clearable", true);
                    item.AddComponentParameter(105, "Value", Request.FirstName);
                    item.AddComponentParameter(106, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { Request.FirstName = value; }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
                grid.AddMarkupContent(107, "\n            ");

                grid.OpenComponent<MudBlazor.MudItem>(108);
                grid.AddComponentParameter(109, "md", 6);
                grid.AddComponentParameter(110, "xs", 12);
                grid.AddAttribute(111, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<TextField>(112);
                    item.AddComponentParameter(113, "Label", "Last Name");
                    item.AddComponentParameter(114, "Clearable", true);
                    item.AddComponentParameter(115, "Value", Request.LastName);
                    item.AddComponentParameter(116, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { Request.LastName = value; }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
                grid.AddMarkupContent(117, "\n            ");

                grid.OpenComponent<MudBlazor.MudItem>(118);
                grid.AddComponentParameter(119, "md", 6);
                grid.AddComponentParameter(120, "xs", 12);
                grid.AddAttribute(121, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<TextField>(122);
                    item.AddComponentParameter(123, "Label", "Card Last 4");
                    item.AddComponentParameter(124, "Clearable", true);
                    // Stored as the raw entered text.
                    item.AddComponentParameter(125, "Value", Request.CardLast4);
                    item.AddComponentParameter(126, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { Request.CardLast4 = value; }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(127, "\n\n");

        // The mt-auto class gives this block an automatic top margin, separating the button from
        // the field grid.
        builder.OpenElement(128, "div");
        builder.AddAttribute(129, "class", "mt-auto");
        builder.OpenComponent<FormSubmissionButton>(130);
        // Receives the same Request instance the fields edit, so it sees the values as they stand
        // at the time of the click.
        builder.AddComponentParameter(131, "ValidatableObject", Request);
        builder.AddComponentParameter(132, "OnSubmitAsync", OnSubmitAsync);
        builder.AddComponentParameter(133, "ButtonText", ButtonText);
        builder.CloseComponent();
        builder.CloseElement();
    }
}
