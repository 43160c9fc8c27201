/*
 * Carries a timecard break identifier and whether that break is accepted, both set through the
 * constructor.
 */
namespace PRIVETEC.Shared.Requests.Garridex.Timekeeping
{
    public class UpdateTimecardBreakStatusRequest(Guid? timecardBreakPId, bool acceptedStatus)
    {
        public Guid? TimecardBreakPId { get; set; } = timecardBreakPId;
        public bool AcceptedStatus { get; set; } = acceptedStatus;
    }
}
