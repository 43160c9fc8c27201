using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;

namespace PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;

/// <summary>
/// Record of one change to a timecard break: the values before and after, who made it, when and
/// why.
/// </summary>
public class EmployeeTimecardBreakChangeDto
{
    public Guid? PublicId { get; set; }
    public Guid? TimecardBreakPId { get; set; }
    public bool OriginalAcceptedStatus { get; set; }
    public bool NewAcceptedStatus { get; set; }
    public TimecardBreakType OriginalType { get; set; }
    public TimecardBreakType NewType { get; set; }
    public DateTimeOffset? OriginalBreakStart { get; set; }
    public DateTimeOffset? NewBreakStart { get; set; }
    public DateTimeOffset? OriginalBreakEnd { get; set; }
    public DateTimeOffset? NewBreakEnd { get; set; }
    public string? ModifiedById { get; set; }
    public string? ModifiedByName { get; set; }
    public string? ModifiedByEmail { get; set; }
    public string? ModifiedByPhone { get; set; }
    public string? ModifiedReason { get; set; }
    public DateTime? ModifiedDateUtc { get; set; }
}
