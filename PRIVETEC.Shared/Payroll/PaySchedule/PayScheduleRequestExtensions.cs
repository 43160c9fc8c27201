/*
 * Maps any pay schedule request onto a CheckPaySchedule for a given company id, turning the
 * date-only fields into DateTime values through ToDateTimeZeroed.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.Shared.Payroll.PaySchedule;

public static class PayScheduleRequestExtensions {
    /// <summary>
    /// FirstPeriodEnd and FirstPayday must be set beforehand: reading Value on an empty nullable
    /// throws InvalidOperationException. SecondPayday may stay null.
    /// </summary>
    public static CheckPaySchedule ToCheckPaySchedule(this IPayScheduleRequest request, string companyId) {
        return new CheckPaySchedule {
            Company = companyId,
            Name = request.Name,
            Active = request.Active,
            PayFrequency = request.Frequency,
            // convert to DateTime
            FirstPeriodEnd = request.FirstPeriodEnd!.Value.ToDateTimeZeroed(),
            FirstPayday = request.FirstPayday!.Value.ToDateTimeZeroed(),
            SecondPayday = request.SecondPayday?.ToDateTimeZeroed()
        };
    }
}
