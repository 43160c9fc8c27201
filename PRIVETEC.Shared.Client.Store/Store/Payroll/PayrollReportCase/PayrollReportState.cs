/*
 * Report state holding a date range and the payrolls found for it. A missing start defaults to
 * January 1 of the current year.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollReportCase;

public class PayrollReportState(
    DateTime? start = null,
    DateTime? end = null,
    List<CheckPayroll>? payrolls = null)
    : Feature<PayrollReportState>
{
    public DateTime? Start { get; set; } = start ?? new DateTime((start ?? DateTime.Today).Year, 1, 1);
    /// <summary>
    /// Example: start March 1 and end February 1 give an End of March 1; end April 1 stays April 1.
    /// </summary>
    public DateTime? End { get; set; } = (end ?? DateTime.Today) > (start ?? new DateTime(DateTime.Today.Year, 1, 1))
        ? end
        : start ?? new DateTime(DateTime.Today.Year, 1, 1);
    public List<CheckPayroll>? Payrolls { get; set; } = payrolls;

    public override string GetName() => "Payroll Report State";

    protected override PayrollReportState GetInitialState() => new(null, null, null);

    public PayrollReportState ResetState() => GetInitialState();
}
