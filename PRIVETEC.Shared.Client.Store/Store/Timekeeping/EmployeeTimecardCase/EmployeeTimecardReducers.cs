/*
 * Fluxor reducers for the employee timecard feature. Each one returns a new EmployeeTimecardState
 * from three parts: the timecard list, the selected timecard and the current get-all request. A
 * reducer takes one of these parts from its action and carries the other two over from the
 * previous state. Reset hands back the state's own initial value.
 */
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimecardCase.Actions;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimecardCase;

public static class EmployeeTimecardReducers
{
    #region Reset
    [ReducerMethod]
    public static EmployeeTimecardState ResetEmployeeTimecardStateAction(EmployeeTimecardState state, ResetEmployeeTimecardStateAction action) => state.ResetState();
    #endregion

    #region Update
    [ReducerMethod]
    public static EmployeeTimecardState UpdateGetAllEmployeeTimecardsRequestAction(EmployeeTimecardState state, UpdateGetAllEmployeeTimecardsRequestAction action)
        => new(
            state.EmployeeTimecards,
            state.SelectedEmployeeTimecard,
            action.GetAllEmployeeTimecardsRequest);

    [ReducerMethod]
    public static EmployeeTimecardState UpdateEmployeeTimecardsAction(EmployeeTimecardState state, UpdateEmployeeTimecardsAction action)
        => new(
            action.EmployeeTimecards,
            state.SelectedEmployeeTimecard,
            state.GetAllEmployeeTimecardsRequest);

    [ReducerMethod]
    public static EmployeeTimecardState ReplaceEmployeeTimecardsAction(EmployeeTimecardState state, ReplaceEmployeeTimecardsAction action)
    {
        // Each incoming timecard is matched to the current list by PublicId through Upsert. The
        // value Upsert returns is not kept, so the new state gets the same list object the old
        // state held.
        action.EmployeeTimecards.ForEach(timecard
            => state.EmployeeTimecards
                .Upsert(x => x.PublicId == timecard.PublicId, timecard));

        return new(
            state.EmployeeTimecards,
            state.SelectedEmployeeTimecard,
            state.GetAllEmployeeTimecardsRequest);
    }

    /// <summary>
    /// The chosen timecard also replaces the list entry with the same PublicId, so the list and the
    /// selection refer to the same object. A null selection is compared with a null PublicId.
    /// </summary>
    [ReducerMethod]
    public static EmployeeTimecardState SelectEmployeeTimecardAction(EmployeeTimecardState state, SelectEmployeeTimecardAction action) 
        => new(
            state.EmployeeTimecards.Replace(x => x.PublicId == action.EmployeeTimecard?.PublicId, action.EmployeeTimecard),
            action.EmployeeTimecard,
            state.GetAllEmployeeTimecardsRequest);
    #endregion
}
