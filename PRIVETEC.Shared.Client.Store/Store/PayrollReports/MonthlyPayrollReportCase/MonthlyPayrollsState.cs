/*
 * Fluxor feature for the monthly payroll report. It holds a month range and the payrolls loaded
 * for it.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.PayrollReports.MonthlyPayrollReportCase;

public class MonthlyPayrollsState : Feature<MonthlyPayrollsState>
{
    /// <summary>
    /// The range is worked out each time an instance is built, so a reset moves it to six months
    /// before the current time.
    /// </summary>
    public DateTime? StartingMonth { get; set; } = DateTime.Now.AddMonths(-6);
    public DateTime? EndingMonth { get; set; } = DateTime.Now;
    public List<CheckPayroll>? Payrolls { get; set; }

    public override string GetName() => "Monthly Payroll Report State";

    protected override MonthlyPayrollsState GetInitialState() => new();
    public MonthlyPayrollsState ResetState() => GetInitialState();
}
