/*
 * Renders one editable numeric cell for each hourly earning code the payroll allows, and binds
 * each cell to the matching earning on the employee's payment. The code list comes from the
 * cascaded PayrollDto. The earning for each code is looked up by PublicId or, when absent, taken
 * from AddEarningCodeEarning. Typing invokes OnEarningsChanged, and ValueChanged writes the number
 * back onto that earning object.
 */
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.Earnings;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.EarningCode;

public class HourlyEarningCodesColumns : ComponentBase
{
    /// <summary>
    /// Recomputed from Payroll.EarningCodes on every access, so the set of columns follows the
    /// cascaded payroll at each render.
    /// </summary>
    private IEnumerable<EarningCodeDto> HourlyEarningCodes => Payroll.EarningCodes.AllowedHourlyEarningCodes();

    [CascadingParameter, EditorRequired]
    public PayrollDto Payroll { get; set; } = null!;

    [Parameter, EditorRequired]
    public Action OnEarningsChanged { get; set; } = null!;

    [Parameter, EditorRequired]
    public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Each code emits its own MudTd with the same sequence numbers, which Blazor accepts for
        // elements produced in a loop.
        foreach (EarningCodeDto earningCode in HourlyEarningCodes)
        {
            builder.OpenComponent<MudTd>(0);
            builder.AddComponentParameter(1, "Class", PayrollCssBuilder.CellCss(false, false));
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(cell =>
            {
                // The lookup runs inside the cell fragment, so it repeats on each render. Through
                // the ?? fallback, a code with no earning yet gets one from AddEarningCodeEarning
                // instead of null.
                EarningCodeEarningDto earningCodeEarning =
                    TableEmployeeItemPayment.EmployeePayment.HourlyEarningCodeEarnings
                        .FirstOrDefault(x => x.EarningCode.PublicId == earningCode.PublicId)
                    ?? TableEmployeeItemPayment.EmployeePayment.AddEarningCodeEarning(earningCode);

                cell.OpenComponent<MudNumericField<decimal?>>(3);
                cell.AddComponentParameter(4, "Class", PayrollCssBuilder.CellInputCss);
                cell.AddComponentParameter(5, "Disabled", false);
                cell.AddComponentParameter(6, "Variant", Variant.Outlined);
                cell.AddComponentParameter(7, "Margin", Margin.None);
                cell.AddComponentParameter(8, "HideSpinButtons", true);
                cell.AddComponentParameter(9, "Min", (decimal?)0m);
                cell.AddComponentParameter(10, "Immediate", true);
                cell.AddComponentParameter(11, "TextChanged", EventCallback.Factory.Create<string>(this, OnEarningsChanged));
                cell.AddComponentParameter(12, "Value", earningCodeEarning.Value);
                cell.AddComponentParameter(13, "ValueChanged",
                    EventCallback.Factory.Create<decimal?>(this, value => earningCodeEarning.Value = value));
                cell.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
