/*
 * Renders an editable hours cell for a contractor line and writes the value straight into the
 * shared PayrollContractorItemDto. An edit flows from the numeric field's ValueChanged into the
 * Hours setter, which stores the value on the DTO and then calls OnEarningsChanged so the parent
 * can react. TextChanged also calls OnEarningsChanged on each text change.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.Contractor;

public class ContractorHoursColumn : ComponentBase
{
    [Parameter, EditorRequired]
    public Action OnEarningsChanged { get; set; } = null!;

    [Parameter, EditorRequired]
    public PayrollContractorItemDto ContractorItem { get; set; } = null!;

    /// <summary>
    /// Wrapper over ContractorItem.Hours. Reads always come from the DTO, so a change made
    /// elsewhere shows on the next render.
    /// </summary>
    private decimal? Hours
    {
        get => ContractorItem.Hours;
        set
        {
            // The DTO is updated before the callback runs, so the parent already sees the new
            // hours when OnEarningsChanged fires.
            ContractorItem.Hours = value;
            OnEarningsChanged.Invoke();
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "Class", PayrollCssBuilder.CellCss(false, false));
        builder.AddComponentParameter(2, "Style", PayrollCssBuilder.ErrorCellStyle(false));
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudNumericField<decimal?>>(4);
            cell.AddComponentParameter(5, "Class", PayrollCssBuilder.CellInputCss);
            cell.AddComponentParameter(6, "Variant", Variant.Outlined);
            cell.AddComponentParameter(7, "Margin", Margin.None);
            cell.AddComponentParameter(8, "HideSpinButtons", true);
            // Zero is the field's lower bound, while an empty field can still hold null through
            // the decimal? type.
            cell.AddComponentParameter(9, "Min", (decimal?)0m);
            // Immediate makes the field push its value as the user types, not on blur, so earnings
            // react on each keystroke.
            cell.AddComponentParameter(10, "Immediate", true);
            cell.AddComponentParameter(11, "TextChanged", EventCallback.Factory.Create<string>(this, OnEarningsChanged));
            cell.AddComponentParameter(12, "Value", Hours);
            cell.AddComponentParameter(13, "ValueChanged",
                EventCallback.Factory.Create<decimal?>(this, value => Hours = value));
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
