/*
 * Fluxor feature holding the loaded pay schedules and the selected one. Both start as null, and
 * ResetState returns that same empty initial state for the reset reducer.
 */
using PRIVETEC.Shared.Payroll.PaySchedule;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase;

public class PayScheduleState(List<PayScheduleDto>? paySchedules = null, PayScheduleDto? selectedPaySchedule = null) : Feature<PayScheduleState>
{
    public List<PayScheduleDto>? PaySchedules { get; set; } = paySchedules;

    public PayScheduleDto? SelectedPaySchedule { get; set; } = selectedPaySchedule;
    
    public override string GetName() => "Pay Schedule State";
    
    protected override PayScheduleState GetInitialState() => new(null, null);

    public PayScheduleState ResetState() => GetInitialState();
}
