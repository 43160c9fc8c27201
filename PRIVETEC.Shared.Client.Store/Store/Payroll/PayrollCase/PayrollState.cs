/*
 * Holds the payroll feature state: a chosen payroll, the list of processed payrolls, the chosen
 * one of those, and the request used to list them. Reset builds a new initial state instead of
 * clearing fields.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Requests.Payroll;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;

public class PayrollState(
    PayrollDto? selectedPayroll = null,
    List<CheckPayroll>? checkPayrolls = null,
    CheckPayroll? selectedCheckPayroll = null,
    GetAllPayrollRequest? getAllPayrollsRequest = null)
    : Feature<PayrollState>
{
    public PayrollDto? SelectedPayroll { get; set; } = selectedPayroll;
    public List<CheckPayroll>? CheckPayrolls { get; set; } = checkPayrolls;
    public CheckPayroll? SelectedCheckPayroll { get; set; } = selectedCheckPayroll;
    /// <summary>
    /// Example: built with no request during 2024, PaydayAfter is 2024-01-01.
    /// </summary>
    public GetAllPayrollRequest GetAllPayrollsRequest { get; set; } = getAllPayrollsRequest ?? 
                                                                      new() { PaydayAfter = new DateTime(DateTime.Today.Year, 1, 1) };


    public override string GetName() => "Payroll State";

    protected override PayrollState GetInitialState() => new(null, null, null, null);

    /// <summary>
    /// Returns a new instance, so the default request's year is taken at reset time.
    /// </summary>
    public PayrollState ResetState() => GetInitialState();
}
