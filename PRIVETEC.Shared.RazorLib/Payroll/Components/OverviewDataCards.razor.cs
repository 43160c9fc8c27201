/*
 * Totals the payrolls held in the injected Fluxor payroll state into currency strings for display
 * cards, leaving out draft and failed payrolls. Every property is recomputed from the current
 * state on each read, so the figures follow whatever the store holds at render time.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Requests.Payroll;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Payroll.Components;

public partial class OverviewDataCards : FluxorComponent
{
    [Inject]
    public IState<PayrollState> PayrollState { get; set; } = default!; 
    
    private GetAllPayrollRequest PayrollsRequest => PayrollState.Value.GetAllPayrollsRequest;
    private DateTime YearStart => new (DateTime.Today.Year, 1, 1);

    /// <summary>
    /// True only when PaydayAfter is 1 January of this year and PaydayBefore is unset or today;
    /// e.g. After=Jan 1, Before=null gives true, Before=yesterday gives false, and a null
    /// PaydayAfter gives false.
    /// </summary>
    private bool IsYtd => PayrollsRequest.PaydayAfter?.Date == YearStart.Date && (!PayrollsRequest.PaydayBefore.HasValue 
        || PayrollsRequest.PaydayBefore?.Date == DateTime.Today);
    
    /// <summary>
    /// A null list counts as empty, so each sum below renders as zero in the current culture's
    /// currency format.
    /// </summary>
    private IEnumerable<CheckPayroll> Payrolls => (PayrollState.Value.CheckPayrolls ?? new List<CheckPayroll>()).Where(x =>
        x.Status is not (CheckPayrollStatus.Draft or CheckPayrollStatus.Failed));
    private string Liabilities => Payrolls.Sum(p => p.Totals.Liability).ToString("C");
    private string EmployerTaxes => Payrolls.Sum(p => p.Totals.CompanyTaxes).ToString("C");
    private string EmployerBenefits => Payrolls.Sum(p => p.Totals.CompanyBenefits).ToString("C");
    private string GrossPayments => Payrolls.Sum(p => p.Totals.EmployeeGross + p.Totals.ContractorGross).ToString("C");

}
