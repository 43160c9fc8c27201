/*
 * Carries new paydays for the stored pay schedule whose PublicId matches PaySchedulePId.
 */
using PRIVETEC.Shared.DTOs.Check.Company;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase.Actions;

public record UpdatePaySchedulePaydaysAction(List<CheckPayday> Paydays, Guid PaySchedulePId);
