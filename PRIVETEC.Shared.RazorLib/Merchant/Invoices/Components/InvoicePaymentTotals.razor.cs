/*
 * Renders an invoice summary card showing the creation and due dates, subtotal, taxes and total.
 * For invoices whose status is not Paid, it adds a pay button and a separate badge card. An
 * InvoicePaymentDrawer is always rendered after these, and its instance is captured through a
 * component reference. Clicking the pay button runs StartTransaction, which hands the current
 * Invoice to that drawer's OpenDrawer.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Invoices;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices.Components;

public class InvoicePaymentTotals : ComponentBase
{
    /// <summary>
    /// Set by the reference capture during rendering and null before the first render. It is read
    /// only from the pay button's click, which cannot occur before the drawer has rendered.
    /// </summary>
    private InvoicePaymentDrawer _invoicePaymentDrawer = null!;

    /// <summary>
    /// Required because the render tree dereferences Invoice with no null check.
    /// </summary>
    [Parameter, EditorRequired]
    public Invoice Invoice { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-6");
        builder.AddComponentParameter(2, "Elevation", 8);
        builder.AddComponentParameter(3, "ChildContent", new RenderFragment(paper =>
        {
            paper.OpenElement(4, "div");
            paper.AddAttribute(5, "class", "d-flex mb-3");
            paper.OpenComponent<MudText>(6);
            paper.AddComponentParameter(7, "Class", "mr-auto");
            paper.AddComponentParameter(8, "Typo", Typo.body1);
            paper.AddComponentParameter(9, "ChildContent", new RenderFragment(text => text.AddContent(10, "Created:")));
            paper.CloseComponent();
            paper.OpenComponent<MudText>(11);
            paper.AddComponentParameter(12, "Typo", Typo.body1);
            // A null creation date renders as empty text through the null-conditional. Otherwise
            // the date is printed as stored, with no time-zone conversion, as abbreviated month,
            // two-digit day and four-digit year in the current culture.
            paper.AddComponentParameter(13, "ChildContent", new RenderFragment(text => text.AddContent(14, Invoice.DateCreatedUtc?.ToString("MMM dd, yyyy"))));
            paper.CloseComponent();
            paper.CloseElement();

            paper.OpenElement(15, "div");
            paper.AddAttribute(16, "class", "d-flex mb-3");
            paper.OpenComponent<MudText>(17);
            paper.AddComponentParameter(18, "Class", "mr-auto");
            paper.AddComponentParameter(19, "Typo", Typo.body1);
            paper.AddComponentParameter(20, "ChildContent", new RenderFragment(text => text.AddContent(21, "Due:")));
            paper.CloseComponent();
            paper.OpenComponent<MudText>(22);
            paper.AddComponentParameter(23, "Typo", Typo.body1);
            // Formatted the same way as the creation date, and empty when the due date is null.
            paper.AddComponentParameter(24, "ChildContent", new RenderFragment(text => text.AddContent(25, Invoice.DueDate?.ToString("MMM dd, yyyy"))));
            paper.CloseComponent();
            paper.CloseElement();

            // Wraps the subtotal, taxes, divider and total rows in one block with large vertical
            // margins. The block closes after the total row.
            paper.OpenElement(26, "div");
            paper.AddAttribute(27, "class", "my-16");

            paper.OpenElement(28, "div");
            paper.AddAttribute(29, "class", "d-flex mb-3");
            paper.OpenComponent<MudText>(30);
            paper.AddComponentParameter(31, "Class", "mr-auto");
            paper.AddComponentParameter(32, "Typo", Typo.body1);
            paper.AddComponentParameter(33, "ChildContent", new RenderFragment(text => text.AddContent(34, "Subtotal:")));
            paper.CloseComponent();
            paper.OpenComponent<MudText>(35);
            paper.AddComponentParameter(36, "Typo", Typo.body1);
            paper.AddComponentParameter(37, "ChildContent", new RenderFragment(text => text.AddContent(38, Invoice.Amount.ToCurrency())));
            paper.CloseComponent();
            paper.CloseElement();

            paper.OpenElement(39, "div");
            paper.AddAttribute(40, "class", "d-flex mb-3");
            paper.OpenComponent<MudText>(41);
            paper.AddComponentParameter(42, "Class", "mr-auto");
            paper.AddComponentParameter(43, "Typo", Typo.body1);
            paper.AddComponentParameter(44, "ChildContent", new RenderFragment(text => text.AddContent(45, "Taxes:")));
            paper.CloseComponent();
            paper.OpenComponent<MudText>(46);
            paper.AddComponentParameter(47, "Typo", Typo.body1);
            paper.AddComponentParameter(48, "ChildContent", new RenderFragment(text => text.AddContent(49, Invoice.Taxes.ToCurrency())));
            paper.CloseComponent();
            paper.CloseElement();

            paper.OpenComponent<MudDivider>(50);
            paper.AddComponentParameter(51, "Class", "mt-2 mb-1");
            paper.CloseComponent();

            // Total is read from the invoice as given and is not summed here from Amount and
            // Taxes.
            paper.OpenElement(52, "div");
            paper.AddAttribute(53, "class", "d-flex");
            paper.OpenComponent<MudText>(54);
            paper.AddComponentParameter(55, "Class", "mr-auto");
            paper.AddComponentParameter(56, "Typo", Typo.h6);
            paper.AddComponentParameter(57, "ChildContent", new RenderFragment(text => text.AddContent(58, "Total:")));
            paper.CloseComponent();
            paper.OpenComponent<MudText>(59);
            paper.AddComponentParameter(60, "Typo", Typo.h6);
            paper.AddComponentParameter(61, "ChildContent", new RenderFragment(text =>
            {
                text.OpenElement(62, "b");
                text.AddContent(63, Invoice.Total.ToCurrency());
                text.CloseElement();
            }));
            paper.CloseComponent();
            paper.CloseElement();

            paper.CloseElement();

            // The pay button appears for any status other than Paid, and its label repeats the
            // formatted total.
            if (Invoice.Status != InvoiceStatus.Paid)
            {
                paper.OpenComponent<MudButton>(64);
                // Created with this component as receiver, so the click triggers a re-render here
                // after StartTransaction runs.
                paper.AddComponentParameter(65, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, StartTransaction));
                paper.AddComponentParameter(66, "Variant", Variant.Filled);
                paper.AddComponentParameter(67, "Color", Color.Primary);
                paper.AddComponentParameter(68, "FullWidth", true);
                paper.AddComponentParameter(69, "ChildContent", new RenderFragment(button =>
                {
                    button.AddContent(70, "Pay ");
                    button.AddContent(71, Invoice.Total.ToCurrency());
                }));
                paper.CloseComponent();
            }
        }));
        builder.CloseComponent();

        // Uses the same status condition as the pay button, so the badge and the button appear or
        // disappear together.
        if (Invoice.Status != InvoiceStatus.Paid)
        {
            builder.OpenComponent<MudPaper>(72);
            builder.AddComponentParameter(73, "Class", "pa-4 mt-3");
            builder.AddComponentParameter(74, "Elevation", 8);
            builder.AddComponentParameter(75, "ChildContent", new RenderFragment(paper =>
            {
                paper.OpenElement(76, "div");
                paper.AddAttribute(77, "class", "d-flex flex-column");
                paper.OpenComponent<MudText>(78);
                paper.AddComponentParameter(79, "Typo", Typo.body1);
                paper.AddComponentParameter(80, "Align", Align.Center);
                paper.AddComponentParameter(81, "ChildContent", new RenderFragment(text => text.AddContent(82, "Secured By")));
                paper.CloseComponent();
                paper.OpenComponent<MudImage>(83);
                paper.AddComponentParameter(84, "Class", "w-100 mx-auto");
                // A static asset served from this library's content path.
                paper.AddComponentParameter(85, "Src", "_content/PRIVETEC.Shared.RazorLib/img/logos/norrador-logo.svg");
                paper.AddComponentParameter(86, "Alt", "Secured by NorraDor");
                paper.AddComponentParameter(87, "Style", "max-width: 175px;");
                paper.CloseComponent();
                paper.CloseElement();
            }));
            builder.CloseComponent();
        }

        // Rendered regardless of status, so _invoicePaymentDrawer is assigned even when no pay
        // button exists.
        builder.OpenComponent<InvoicePaymentDrawer>(88);
        builder.AddComponentReferenceCapture(89, drawer => _invoicePaymentDrawer = (InvoicePaymentDrawer)drawer);
        builder.CloseComponent();
    }

    /// <summary>
    /// The drawer reads the invoice's fields at the moment of the click, so later parameter changes
    /// do not alter a drawer that is already open.
    /// </summary>
    private void StartTransaction()
    {
        _invoicePaymentDrawer.OpenDrawer(Invoice);
    }
}
