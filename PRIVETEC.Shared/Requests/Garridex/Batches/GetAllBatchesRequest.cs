/*
 * Request for batches within a date range, optionally narrowed by MID.
 */
using PRIVETEC.Shared.Requests.Base;

namespace PRIVETEC.Shared.Requests.Garridex.Batches
{
    public class GetAllBatchesRequest : Request
    {
        public GetAllBatchesRequest()
        {
        }

        public GetAllBatchesRequest(DateTime? start, DateTime? end, string? mid)
        {
            // Missing dates default to the last 31 days, from today minus 31 to today, both at
            // local midnight.
            Start = start ?? DateTime.Today.AddDays(-31);
            End = end ?? DateTime.Today;
            MID = mid;
        }

        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string? MID { get; set; }
    }
}
