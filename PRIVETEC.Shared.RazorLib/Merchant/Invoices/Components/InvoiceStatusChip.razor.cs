/*
 * Shows an invoice status as a small label-style chip, with color from InvoiceChips.StatusColor
 * and text from the status's Description extension.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Utilities.Chips;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices.Components;

public class InvoiceStatusChip : ComponentBase
{
    [Parameter, EditorRequired]
    public InvoiceStatus Status { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The chip's string type argument carries no value here; only the child text is shown.
        builder.OpenComponent<MudChip<string>>(0);
        builder.AddComponentParameter(1, "Label", true);
        builder.AddComponentParameter(2, "Size", Size.Small);
        builder.AddComponentParameter(3, "Color", InvoiceChips.StatusColor(Status));
        builder.AddComponentParameter(4, "ChildContent", new RenderFragment(chip => chip.AddContent(5, Status.Description())));
        builder.CloseComponent();
    }
}
