/*
 * Carries a timecard identifier and the TimecardStatus to apply, both set through the primary
 * constructor.
 */
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;

namespace PRIVETEC.Shared.Requests.Garridex.Timekeeping
{
    public class UpdateTimecardStatusRequest(Guid? timecardPId, TimecardStatus status)
    {
        public Guid? TimecardPId { get; set; } = timecardPId;
        public TimecardStatus Status { get; set; } = status;
    }
}
