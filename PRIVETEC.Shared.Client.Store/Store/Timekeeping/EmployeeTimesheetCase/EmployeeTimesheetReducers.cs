/*
 * Reducers for the employee timesheet feature. Reset returns the initial state, which has no list.
 * Update builds a new state that holds only the action's list.
 */
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimesheetCase.Actions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimesheetCase;

public static class EmployeeTimesheetReducers
{
    #region Reset
    [ReducerMethod]
    public static EmployeeTimesheetState ResetEmployeeTimesheetStateAction(EmployeeTimesheetState state, ResetEmployeeTimesheetStateAction action)
        => state.ResetState();
    #endregion

    #region Update
    /// <summary>
    /// The incoming list replaces the old one outright. The state holds nothing else, so nothing is
    /// carried over.
    /// </summary>
    [ReducerMethod]
    public static EmployeeTimesheetState UpdateEmployeeTimesheetsAction(EmployeeTimesheetState state, UpdateEmployeeTimesheetsAction action)
        => new(action.EmployeeTimesheets);
    #endregion
}
