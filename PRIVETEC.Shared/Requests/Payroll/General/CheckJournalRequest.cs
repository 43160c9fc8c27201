/*
 * Journal filter by business, an optional date range and payroll ids, which start as an empty
 * list.
 */
namespace PRIVETEC.Shared.Requests.Payroll.General;

public class CheckJournalRequest
{
    public Guid? BusinessPId { get; set; }
    public DateTime? Start { get; set; }
    public DateTime? End { get; set; }
    public List<string> PayrollIds { get; set; } = [];
}
