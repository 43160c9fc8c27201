using System.Text.Json.Serialization;
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;
using FluentValidation.Results;

namespace PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;

/// <summary>
/// One break within a timecard. Only accepted breaks count towards the paid and unpaid totals.
/// </summary>
public class EmployeeTimecardBreakDto
{
    [JsonIgnore]
    public EmployeeTimecardBreakDtoValidator Validator { get; } = new EmployeeTimecardBreakDtoValidator();

    public EmployeeTimecardBreakDto()
    {
    }

    public EmployeeTimecardBreakDto(Guid? timecardPId)
    {
        TimecardPId = timecardPId;
    }

    public Guid? PublicId { get; set; }
    public Guid? TimecardPId { get; set; }
    public TimecardBreakType Type { get; set; }
    public bool AcceptedStatus { get; set; }
    public DateTimeOffset? BreakStart { get; set; }
    public DateTimeOffset? BreakEnd { get; set; }
    public string? BreakStartNote { get; set; }
    public string? BreakEndNote { get; set; }
    public List<EmployeeTimecardBreakChangeDto> TimecardBreakChanges { get; set; } = new();

    /// <summary>
    /// Length of the break in hours; zero while it has no start or no end.
    /// </summary>
    [JsonIgnore]
    public decimal Hours => BreakStart.HasValue && BreakEnd.HasValue ? (decimal)(BreakEnd.Value - BreakStart.Value).TotalHours : 0;

    [JsonIgnore] public ValidationResult ValidationResult => Validator.Validate(this);

    /// <summary>
    /// The change list is shared with the original.
    /// </summary>
    public EmployeeTimecardBreakDto Copy()
    {
        return new EmployeeTimecardBreakDto
        {
            PublicId = PublicId,
            TimecardPId = TimecardPId,
            Type = Type,
            AcceptedStatus = AcceptedStatus,
            BreakStart = BreakStart,
            BreakEnd = BreakEnd,
            BreakStartNote = BreakStartNote,
            BreakEndNote = BreakEndNote,
            TimecardBreakChanges = TimecardBreakChanges,
        };
    }
}
