using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;

namespace PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;

/// <summary>
/// Record of one change to a timecard: the values before and after, who made it, when and why.
/// </summary>
public class EmployeeTimecardChangeDto
{
    public Guid? PublicId { get; set; }
    public Guid? TimecardPId { get; set; }
    public Guid? OriginalWorkplacePId { get; set; }
    public Guid? NewWorkplacePId { get; set; }
    public TimecardStatus OriginalStatus { get; set; }
    public TimecardStatus NewStatus { get; set; }
    public DateTimeOffset? OriginalClockIn { get; set; }
    public DateTimeOffset? NewClockIn { get; set; }
    public DateTimeOffset? OriginalClockOut { get; set; }
    public DateTimeOffset? NewClockOut { get; set; }
    public string? ModifiedById { get; set; }
    public string? ModifiedByName { get; set; }
    public string? ModifiedByEmail { get; set; }
    public string? ModifiedByPhone { get; set; }
    public string? ModifiedReason { get; set; }
    public DateTime? ModifiedDateUtc { get; set; }
}
