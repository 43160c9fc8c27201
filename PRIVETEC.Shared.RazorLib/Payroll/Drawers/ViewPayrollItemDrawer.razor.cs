using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Payroll.Drawers;

/// <summary>
/// Slide-out panel showing one employee's payment in a payroll: check number, earnings, taxes,
/// benefits, deductions, reimbursements and warnings. It counts as open whenever an item is set.
/// </summary>
public partial class ViewPayrollItemDrawer : ComponentBase
{
    /// <summary>
    /// Lets the check number of a paper check be changed from the panel.
    /// </summary>
    [Parameter, EditorRequired] public bool AllowCheckNumberUpdate { get; set; }

    /// <summary>
    /// Names the earning lines of the item.
    /// </summary>
    [Parameter, EditorRequired] public List<EarningCodeDto> EarningCodes { get; set; } = null!;

    private PayrollEmployee? Employee { get; set; }
    private CheckPayrollItem? PayrollItem { get; set; }

    /// <summary>
    /// Closing clears the employee and the item.
    /// </summary>
    private bool IsOpen
    {
        get => PayrollItem is not null;
        set
        {
            PayrollItem = value ? PayrollItem : null;
            Employee = value ? Employee : null;
        }
    }

    public void OpenDrawer(PayrollEmployee employee, CheckPayrollItem payrollItem)
    {
        Employee = employee;
        PayrollItem = payrollItem;
        StateHasChanged();
    }
}
