/*
 * Query parameters for employee timecards: optional business, workplace and employee identifiers,
 * plus an optional period start and end.
 */
namespace PRIVETEC.Shared.Requests.Garridex.Timekeeping
{
    public class GetAllEmployeeTimecardsRequest
    {
        public Guid? BusinessPId { get; set; }
        public Guid? WorkplacePId { get; set; }
        public Guid? EmployeePId { get; set; }
        public DateTimeOffset? PeriodStart { get; set; }
        public DateTimeOffset? PeriodEnd { get; set; }
    }
}
