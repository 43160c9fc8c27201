/*
 * Fluxor reducers that build the next PayScheduleState from each dispatched pay schedule action.
 * The state keeps a list of schedules and one selected schedule, and the reducers keep the two in
 * step. Both are matched by PublicId, so an update reaches the list entry and also the selection
 * when they share that id.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase;

public static class PayScheduleReducers
{
    [ReducerMethod]
    public static PayScheduleState ResetPayScheduleStateAction(
        PayScheduleState   state,
        ResetPayScheduleStateAction action)
    {
        return state.ResetState();
    }
    
    /// <summary>
    /// Replaces only the list and carries the current selection over unchanged.
    /// </summary>
    [ReducerMethod]
    public static PayScheduleState UpdatePaySchedulesAction(PayScheduleState state, UpdatePaySchedulesAction action) => 
        new(action.PaySchedules, state.SelectedPaySchedule);
    
    [ReducerMethod]
    public static PayScheduleState SelectPayScheduleAction(PayScheduleState state, SelectPayScheduleAction action) => 
        new(state.PaySchedules, action.PaySchedule);

    [ReducerMethod]
    public static PayScheduleState UpdatePayScheduleAction(PayScheduleState state, UpdatePayScheduleAction action)
    {
        var paySchedule = state.PaySchedules.Replace(x => x.PublicId == action.PaySchedule?.PublicId, action.PaySchedule);
        // A selection with the same PublicId is swapped for the incoming object, while a different
        // or missing selection is kept.
        var selectedPaySchedule = state.SelectedPaySchedule?.PublicId == action.PaySchedule.PublicId ? action.PaySchedule : state.SelectedPaySchedule;
        
        return new PayScheduleState(paySchedule, selectedPaySchedule);
    }

    
    [ReducerMethod]
    public static PayScheduleState UpdatePaySchedulePaydaysAction(PayScheduleState state, UpdatePaySchedulePaydaysAction action)
    {
        var paySchedules = state.PaySchedules;
        var selectedPaySchedule = state.SelectedPaySchedule;

        // When nothing is selected the lifted comparison is false, so nothing is assigned.
        if (selectedPaySchedule?.PublicId == action.PaySchedulePId)
            selectedPaySchedule.Paydays = action.Paydays;

        var paySchedule = paySchedules?.FirstOrDefault(x => x.PublicId == action.PaySchedulePId);

        if (paySchedule is not null)
        {
            paySchedule.Paydays = action.Paydays;
            paySchedules.Replace(x => x.PublicId == action.PaySchedulePId, paySchedule);
        }

        // The returned state reuses the same list instance and the same DTO objects, whose Paydays
        // were set in place above.
        return new PayScheduleState(paySchedules, selectedPaySchedule);
    }
}
