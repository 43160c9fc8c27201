using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.Payroll.Payroll;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.General;

/// <summary>
/// Cell for the row's pay rate and whether it is a salary, under the "Wage / Salary" header. The
/// cell is outlined when hours are entered without a rate.
/// </summary>
public partial class WageSalaryColumn : ComponentBase
{
    [Parameter, EditorRequired]
    public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; } = null!;

    [Parameter, EditorRequired]
    public Action OnEarningsChanged { get; set; } = null!;

    [Parameter, EditorRequired]
    public Action OnIsSalaryChanged { get; set; } = null!;

    private void SetIsSalaryRate(bool isSalaryRate)
    {
        TableEmployeeItemPayment.EmployeePayment.IsSalaryRate = isSalaryRate;
        OnIsSalaryChanged();
    }
}
