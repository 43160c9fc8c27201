/*
 * Lists timecard states; InProgress comes first, so it is the value zero and the default.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;

public enum TimecardStatus
{
    [Description("In Progress")]
    InProgress,
    [Description("Pending")]
    Pending,
    [Description("Approved")]
    Approved,
    [Description("Denied")]
    Denied
}
