/*
 * Picks a chip colour for a nullable timecard status. Null and unlisted statuses give Default, the
 * same as Draft.
 */
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Utilities.MudChip
{
    public static class TimecardChips
    {
        public static MudBlazor.Color Status(TimecardStatus? status)
        {
            switch (status)
            {
                case TimecardStatus.Draft:
                    return Color.Default;
                case TimecardStatus.Pending:
                    return Color.Warning;
                // As written, Pending gives Warning, Processing gives Success and Processed gives
                // Error.
                case TimecardStatus.Processing:
                    return Color.Success;
                case TimecardStatus.Processed:
                    return Color.Error;
                default:
                    return Color.Default;
            }
        }
    }
}
