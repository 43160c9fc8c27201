/*
 * Lists timecard break kinds; a Category attribute marks each one Paid or Unpaid, separate from
 * its Description label.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;

public enum TimecardBreakType
{
	[Category("Paid")]
    [Description("Paid Meal Break")]
    PaidMealBreak,
    [Category("Unpaid")]
    [Description("Unpaid Meal Break")]
    UnpaidMealBreak,
    [Category("Paid")]
    [Description("Paid Rest Break")]
    PaidRestBreak,
    [Category("Unpaid")]
    [Description("Unpaid Rest Break")]
    UnpaidRestBreak
}
