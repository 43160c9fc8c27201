/*
 * Fluxor feature holding the upcoming payrolls list, which stays null until loaded. ResetState
 * returns a new instance from GetInitialState, also with a null list.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.UpcomingPayrollCase;

public class UpcomingPayrollState(List<UpcomingPayroll>? upcomingPayrolls = null) : Feature<UpcomingPayrollState>
{
    public List<UpcomingPayroll>? UpcomingPayrolls { get; set; } = upcomingPayrolls;
    
    public override string GetName() => "Upcoming Payroll State";
    
    protected override UpcomingPayrollState GetInitialState() => new(null);

    public UpcomingPayrollState ResetState() => GetInitialState();
}
