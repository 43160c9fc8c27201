/*
 * Formats sums and payment counts from the cascaded payroll's employee and contractor items as
 * display strings.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Payroll.Components;

public partial class SummaryDataCards : ComponentBase
{
    [CascadingParameter] [EditorRequired] public PayrollDto Payroll { get; set; } = default!;
    
    private string EmployeeGross => Payroll.EmployeeItems.Sum(p => p.GrossPay).ToString("C");
    private string EmployeeReimbursement => Payroll.EmployeeItems.Sum(p => p.GrossReimbursements).ToString("C");
    /// <summary>
    /// Employees are counted by positive gross pay, while contractors below are counted by positive
    /// net pay.
    /// </summary>
    private string EmployeePayments => Payroll.EmployeeItems.Count(x => x.GrossPay > 0).ToString();
    
    private string ContractorGross => Payroll.ContractorItems.Sum(p => p.GrossPay).ToString("C");
    /// <summary>
    /// A missing reimbursement counts as zero.
    /// </summary>
    private string ContractorReimbursement => Payroll.ContractorItems.Sum(p => p.Reimbursement ?? 0).ToString("C");
    private string ContractorPayments => Payroll.ContractorItems.Count(x => x.NetPay > 0).ToString();
 
    /// <summary>
    /// Lets a holder of this component force a re-render after the cascaded payroll changes.
    /// </summary>
    public void RefreshComponent()
    {
        StateHasChanged();
    }
}
