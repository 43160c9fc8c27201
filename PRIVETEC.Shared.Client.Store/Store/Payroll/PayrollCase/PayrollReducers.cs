/*
 * Fluxor reducers for the payroll feature, each returning a new PayrollState instead of changing
 * the old one. Each reducer copies the unchanged fields from the current state and swaps in the
 * one value its action carries. Because the constructor replaces a null list request with a
 * default, that field is never null in the result.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.Payroll;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;

public static class PayrollReducers
{
    [ReducerMethod]
    public static PayrollState ResetPayrollStateAction(PayrollState state,
        ResetPayrollStateAction action)
    {
        // Delegates to the state's own reset, so the default list request is rebuilt with the
        // current year.
        return state.ResetState();
    }

    [ReducerMethod]
    public static PayrollState UpdateGetAllPayrollsRequestAction(PayrollState state,
        UpdateGetAllPayrollsRequestAction action)
    {
        // A null request from the action is not stored as null: the constructor substitutes one
        // filtering paydays after January 1 of the current year.
        return new PayrollState(state.SelectedPayroll, state.CheckPayrolls, state.SelectedCheckPayroll,
            action.GetAllPayrollsRequest);
    }

    [ReducerMethod]
    public static PayrollState UpdateCheckPayrollsAction(PayrollState state,
        UpdateCheckPayrollsAction action)
    {
        return new PayrollState(state.SelectedPayroll, action.Payrolls, state.SelectedCheckPayroll,
            state.GetAllPayrollsRequest);
    }

    [ReducerMethod]
    public static PayrollState UpdatePayrollAction(PayrollState state,
        UpdatePayrollAction action)
    {
        // Runs on the incoming payroll before it is stored, and is skipped when the action carries
        // null.
        action.Payroll?.UpdatePassthroughValues();

        return new PayrollState(action.Payroll, state.CheckPayrolls, state.SelectedCheckPayroll,
            state.GetAllPayrollsRequest);
    }

    [ReducerMethod]
    public static PayrollState SelectCheckPayrollAction(PayrollState state,
        SelectCheckPayrollAction action)
    {
        return new PayrollState(state.SelectedPayroll, state.CheckPayrolls, action.Payroll,
            state.GetAllPayrollsRequest);
    }

    [ReducerMethod]
    public static PayrollState UpdateCheckPayrollAction(PayrollState state,
        UpdateCheckPayrollAction action)
    {
        // Keeps the list and the selection in step: the list entry matched by Id is passed to
        // Replace, and the selected check payroll becomes the action's payroll only when their Ids
        // are equal.
        return new PayrollState
        (
            state.SelectedPayroll,
            state.CheckPayrolls.Replace(x => x.Id == action.Payroll?.Id, action.Payroll),
            state.SelectedCheckPayroll?.Id == action.Payroll.Id ? action.Payroll : state.SelectedCheckPayroll,
            state.GetAllPayrollsRequest
        );
    }

    /// <summary>
    /// Named arguments let the fields be given in a different order from the constructor's
    /// parameters.
    /// </summary>
    [ReducerMethod]
    public static PayrollState DeletePayrollAction(PayrollState state,
        DeletePayrollAction action)
    {
        // The chosen payroll is cleared only when it is the one whose processed payroll is deleted.
        return new PayrollState
        (
            selectedPayroll: (state.SelectedPayroll?.CheckPayrollId != action.CheckPayrollId)
                ? state.SelectedPayroll
                : null,
            selectedCheckPayroll: (state.SelectedCheckPayroll?.Id != action.CheckPayrollId)
                ? state.SelectedCheckPayroll
                : null,
            checkPayrolls: state.CheckPayrolls?.Delete(x => x.Id == action.CheckPayrollId),
            getAllPayrollsRequest: state.GetAllPayrollsRequest
        );
    }
}
