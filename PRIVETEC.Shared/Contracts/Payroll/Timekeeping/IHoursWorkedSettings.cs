/*
 * Overtime and double-overtime thresholds in hours, daily and weekly; null leaves a threshold
 * unset.
 */
namespace PRIVETEC.Shared.Contracts.Payroll.Timekeeping;

public interface IHoursWorkedSettings
{
    double? DailyOvertimeHoursStart { get; set; }

    double? WeeklyOvertimeHoursStart { get; set; }

    double? DailyDoubleOvertimeHoursStart { get; set; }

    double? WeeklyDoubleOvertimeHoursStart { get; set; }
}
