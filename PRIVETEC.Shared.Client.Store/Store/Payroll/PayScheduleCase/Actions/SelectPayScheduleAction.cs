/*
 * Carries the pay schedule that the store should hold as the selected one.
 */
using PRIVETEC.Shared.Payroll.PaySchedule;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase.Actions;

public record SelectPayScheduleAction(PayScheduleDto PaySchedule);
