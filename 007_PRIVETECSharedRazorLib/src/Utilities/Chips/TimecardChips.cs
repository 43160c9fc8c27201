using MudBlazor;
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;

namespace PRIVETEC.Shared.RazorLib.Utilities.Chips;

public static class TimecardChips
{
    public static Color Status(TimecardStatus? status)
    {
        // Unsubmitted shares Default with null and unknown values, so these chips look identical.
        return status switch
        {
            TimecardStatus.Unsubmitted => Color.Default,
            TimecardStatus.Pending => Color.Warning,
            TimecardStatus.Completed => Color.Success,
            TimecardStatus.Declined => Color.Error,
            _ => Color.Default
        };
    }
}
