/*
 * Renders one editable numeric cell for each non-hourly earning code the payroll allows, and binds
 * each cell to the matching earning on the employee's payment. It works like the hourly columns
 * but draws its codes from AllowedNonHourlyEarningCodes and searches NonHourlyEarningCodeEarnings.
 * A missing earning falls back to AddEarningCodeEarning. Text changes notify the parent through
 * OnEarningsChanged, and value changes are stored on the earning object.
 */
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.Earnings;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.EarningCode;

public class NonHourlyEarningCodesColumns : ComponentBase
{
    /// <summary>
    /// Evaluated on every access, so the columns always track the current cascaded payroll's
    /// earning codes.
    /// </summary>
    private IEnumerable<EarningCodeDto> NonHourlyEarningCodes => Payroll.EarningCodes.AllowedNonHourlyEarningCodes();

    [CascadingParameter, EditorRequired]
    public PayrollDto Payroll { get; set; } = null!;

    [Parameter, EditorRequired]
    public Action OnEarningsChanged { get; set; } = null!;

    [Parameter, EditorRequired]
    public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // One MudTd per code. Reusing the same sequence numbers on every pass is the expected form
        // for loop output.
        foreach (EarningCodeDto earningCode in NonHourlyEarningCodes)
        {
            builder.OpenComponent<MudTd>(0);
            builder.AddComponentParameter(1, "Class", PayrollCssBuilder.CellCss(false, false));
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(cell =>
            {
                // Matching is by PublicId within the non-hourly earnings only. If nothing matches,
                // the result of AddEarningCodeEarning is used, so the cell always has an earning
                // to bind to.
                EarningCodeEarningDto earningCodeEarning =
                    TableEmployeeItemPayment.EmployeePayment.NonHourlyEarningCodeEarnings
                        .FirstOrDefault(x => x.EarningCode.PublicId == earningCode.PublicId)
                    ?? TableEmployeeItemPayment.EmployeePayment.AddEarningCodeEarning(earningCode);

                cell.OpenComponent<MudNumericField<decimal?>>(3);
                cell.AddComponentParameter(4, "Class", PayrollCssBuilder.CellInputCss);
                cell.AddComponentParameter(5, "Disabled", false);
                cell.AddComponentParameter(6, "Variant", Variant.Outlined);
                cell.AddComponentParameter(7, "Margin", Margin.None);
                cell.AddComponentParameter(8, "HideSpinButtons", true);
                // Zero is the lower bound of the field; an empty field still yields null through
                // the decimal? type.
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
