/*
 * Reason texts for employer actions on timecards: adding, changing, changing workplace and
 * approving.
 */
namespace PRIVETEC.Shared.Defaults.Garridex.Payroll.Timekeeping;

public static class TimecardChangeReasons
{
    public const string EMPLOYER_ADDED = "New timecard added by employer.";
    public const string EMPLOYER_CHANGED = "timecard changed by employer.";
    public const string EMPLOYER_WORKPLACE_CHANGED =  "Timecard workplaced changed by employer.";
    public const string EMPLOYER_APPROVED = "Timecard approved by employer.";
}
