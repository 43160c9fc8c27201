/*
 * Sums an employee's paystub summaries into four totals for display, requesting paystubs through
 * the injected queries when none are loaded.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Employee.Components;

public partial class EmployeeDataCards
{
    [Inject]
    public EmployeeQueries EmployeeQueries { get; set; } = null!;
    
    [Parameter, EditorRequired]
    public EmployeeDto Employee { get; set; } = null!;

    protected override async Task OnParametersSetAsync()
    {
        // Only a null list triggers the query; an empty list counts as loaded and yields zero
        // totals.
        if (Employee.Paystubs is null)
        {
            await EmployeeQueries.Paystubs(false, true);   
        }

        await base.OnParametersSetAsync();
    }

    /// <summary>
    /// Recomputed on each read; null paystubs give 0, and two stubs earning 1000 and 500 give 1500.
    /// </summary>
    public decimal GrossPay => Employee.Paystubs?.Sum(x => x.Summary.Earnings) ?? 0;
    public decimal Reimbursements => Employee.Paystubs?.Sum(x => x.Summary.Reimbursements) ?? 0;
    public decimal Benefits => Employee.Paystubs?.Sum(x => x.Summary.CompanyBenefit) ?? 0;
    public decimal Taxes => Employee.Paystubs?.Sum(x => x.Summary.CompanyTaxes) ?? 0;
}
