/*
 * Reducers for the payroll report feature. Each builds a new PayrollReportState through the
 * constructor, so the constructor's date defaults and its rule for the end date apply again every
 * time. A range update keeps the loaded payrolls, and a payroll update keeps the current range.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollReportCase.Actions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollReportCase;

public static class PayrollReportReducers
{
    [ReducerMethod]
    public static PayrollReportState ResetPayrollReportStateAction(PayrollReportState state,
        ResetPayrollReportStateAction action)
    {
        return state.ResetState();
    }

    [ReducerMethod]
    public static PayrollReportState UpdatePayrollReportDateRangeAction(PayrollReportState state,
        UpdatePayrollReportDateRangeAction action)
    {
        // Passing the dates through the constructor means an end earlier than the start is moved
        // up to the start.
        return new PayrollReportState(action.Start, action.End, state.Payrolls);
    }

    [ReducerMethod]
    public static PayrollReportState UpdateReportPayrollsAction(PayrollReportState state,
        UpdateReportPayrollsAction action)
    {
        return new PayrollReportState(state.Start, state.End, action.Payrolls);
    }
}
