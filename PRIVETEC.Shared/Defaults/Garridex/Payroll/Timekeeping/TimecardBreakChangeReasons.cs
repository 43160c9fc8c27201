/*
 * Reason texts for timecard breaks added or changed by an employer.
 */
namespace PRIVETEC.Shared.Defaults.Garridex.Payroll.Timekeeping
{
    public static class TimecardBreakChangeReasons
    {
        public const string EMPLOYER_ADDED = "New timecard break added by employer.";
        public const string EMPLOYER_CHANGED = "Timecard break changed by employer.";
    }
}
