/*
 * Hour counts: HOURS_IN_WEEK is 24 × 7 = 168, HOURS_IN_WORK_YEAR is 52 × 40 = 2080.
 */
namespace PRIVETEC.Shared.Consts.Payroll.Timekeeping;

public static class TimeConstants
{
    public const int HOURS_IN_DAY = 24;

    public const int HOURS_IN_WEEK = HOURS_IN_DAY * 7;

    public const int HOURS_IN_WORK_YEAR = 52 * 40;
}
