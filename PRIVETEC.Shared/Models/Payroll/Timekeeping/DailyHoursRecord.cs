/*
 * One day's paid hours at one workplace, with no split into earnings buckets.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;

namespace PRIVETEC.Shared.Models.Payroll.Timekeeping
{
    public record DailyHoursRecord(WorkplaceDto Workplace, DateTime Date, decimal PaidHours);
}
