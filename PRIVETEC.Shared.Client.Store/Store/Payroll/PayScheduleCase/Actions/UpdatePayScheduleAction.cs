/*
 * Carries an edited pay schedule that replaces its stored copy, matched by PublicId.
 */
using PRIVETEC.Shared.Payroll.PaySchedule;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase.Actions;

public record UpdatePayScheduleAction(PayScheduleDto PaySchedule);
