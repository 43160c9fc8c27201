using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.Contractor;

/// <summary>
/// Read-only net pay cell for one contractor. It shows whatever NetPay the item currently holds, so
/// the parent has to call RefreshComponent after recalculating.
/// </summary>
public class ContractorNetPayColumn : ComponentBase
{
    [Parameter, EditorRequired]
    public PayrollContractorItemDto ContractorItem { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "Class", PayrollCssBuilder.CellCss(false, false));
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudText>(3);
            cell.AddComponentParameter(4, "Typo", Typo.body1);
            cell.AddComponentParameter(5, "Class", PayrollCssBuilder.CellInputCss);
            cell.AddComponentParameter(6, "Style", PayrollCssBuilder.CellPaddingStyle(18.5, 14d));
            cell.AddAttribute(7, "ChildContent", (RenderFragment)(text =>
            {
                // The "C" format uses the current culture's currency symbol and its default
                // decimal places.
                text.AddContent(8, ContractorItem.NetPay.ToString("C"));
            }));
            cell.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// A method to refresh the frontend.<br/>
    /// <br/>
    /// Using the method <see cref="StateHasChanged"/>
    /// could be more fitting when having calls from outside
    /// the UI trigger UI changes.
    /// </summary>
    public void RefreshComponent()
    {
        StateHasChanged();
    }
}
