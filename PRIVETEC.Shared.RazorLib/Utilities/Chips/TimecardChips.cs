using MudBlazor;
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;

namespace PRIVETEC.Shared.RazorLib.Utilities.Chips;

public static class TimecardChips
{
    public static Color Status(TimecardStatus? status)
    {
        // InProgress shares Default with null and unknown values, so these chips look identical.
        return status switch
        {
            TimecardStatus.InProgress => Color.Default,
            TimecardStatus.Pending => Color.Warning,
            TimecardStatus.Approved => Color.Success,
            TimecardStatus.Denied => Color.Error,
            _ => Color.Default
        };
    }
}
