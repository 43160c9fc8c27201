/*
 * Default timekeeping settings: weeks start on Sunday, overtime thresholds, and four feature
 * switches, all off.
 */
namespace PRIVETEC.Shared.Defaults.Garridex.Payroll.Timekeeping;

public static class TimekeepingDefaults
{
    public static class Settings
    {
        #region time settings

        public const DayOfWeek DefaultWeekStart = DayOfWeek.Sunday;

        /// <summary>
        /// Thresholds rise in step: daily overtime at 8 and double at 12, weekly at 40 and double
        /// at 60, matching IHoursWorkedSettings' property names.
        /// </summary>
        public const double DailyOvertimeHoursStart = 8;
        public const double WeeklyOvertimeHoursStart = 40;

        public const double DailyDoubleOvertimeHoursStart = 12;
        public const double WeeklyDoubleOvertimeHoursStart = 60;
        #endregion

        public const bool EnablePaystubsPortalClockIn = false;
        public const bool EnablePaidMealBreaks = false;
        public const bool EnablePaidRestBreaks = false;
        public const bool ForceEmployeeCode = false;
    }
}
