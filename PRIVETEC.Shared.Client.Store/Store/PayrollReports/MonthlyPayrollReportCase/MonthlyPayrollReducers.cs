/*
 * Handles the reset action, which Fluxor matches through the second parameter's type.
 */
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.PayrollReports.MonthlyPayrollReportCase;

public static class MonthlyPayrollReducers
{
    [ReducerMethod]
    public static MonthlyPayrollsState ResetEmployeeEarningsStateAction(MonthlyPayrollsState state, Actions.ResetMonthlyPayrollStateAction action) => state.ResetState();
}
