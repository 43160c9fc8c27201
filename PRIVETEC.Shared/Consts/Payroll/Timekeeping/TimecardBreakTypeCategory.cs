/*
 * Labels distinguishing paid from unpaid timecard breaks.
 */
namespace PRIVETEC.Shared.Consts.Payroll.Timekeeping;

public static class TimecardBreakTypeCategory
{
    public const string PAID = "Paid";

    public const string UNPAID = "Unpaid";
}
