/*
 * Carries a list of pay schedule DTOs for a store update.
 */
using PRIVETEC.Shared.Payroll.PaySchedule;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase.Actions;

public record UpdatePaySchedulesAction(List<PayScheduleDto> PaySchedules);
