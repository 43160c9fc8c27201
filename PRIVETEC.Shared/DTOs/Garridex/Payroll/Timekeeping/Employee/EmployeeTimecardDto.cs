using System.Text.Json.Serialization;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.Extensions;
using FluentValidation.Results;

namespace PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;

/// <summary>
/// One shift of an employee at a workplace, with its breaks and the changes made to it.
/// </summary>
public class EmployeeTimecardDto
{
    [JsonIgnore]
    public EmployeeTimecardDtoValidator Validator { get; } = new EmployeeTimecardDtoValidator();

    public EmployeeTimecardDto()
    {
    }

    public EmployeeTimecardDto(TimecardStatus status)
    {
        Status = status;
    }

    public Guid? PublicId { get; set; }
    public Guid? EmployeePId { get; set; }
    public EmployeeDto? Employee { get; set; }
    public Guid? WorkplacePId { get; set; }
    public WorkplaceDto? Workplace { get; set; }
    public TimecardStatus Status { get; set; }
    public DateTimeOffset? ClockIn { get; set; }
    public DateTimeOffset? ClockOut { get; set; }
    public string? ClockInNote { get; set; }
    public string? ClockOutNote { get; set; }
    public List<EmployeeTimecardBreakDto> TimecardBreaks { get; set; } = new();
    public List<EmployeeTimecardChangeDto>? TimecardChanges { get; set; }

    /// <summary>
    /// The workplace's current UTC offset, used to show and enter times in the workplace's time
    /// zone; zero while no workplace is set.
    /// </summary>
    [JsonIgnore]
    public TimeSpan WorkplaceOffset => Workplace?.Settings.DateTimeZone.UtcOffsetTimeSpan() ?? TimeSpan.Zero;

    /// <summary>
    /// Hours from clock-in to clock-out; zero until both are set.
    /// </summary>
    [JsonIgnore]
    public decimal ShiftHours => ClockIn.HasValue && ClockOut.HasValue ? (decimal)(ClockOut.Value - ClockIn.Value).TotalHours : 0;

    /// <summary>
    /// Accepted breaks whose type is in the "Paid" category.
    /// </summary>
    [JsonIgnore]
    public decimal PaidBreaks => BreakHours("Paid");

    /// <summary>
    /// Accepted breaks whose type is in the "Unpaid" category.
    /// </summary>
    [JsonIgnore]
    public decimal UnpaidBreaks => BreakHours("Unpaid");

    /// <summary>
    /// Shift hours less the accepted unpaid breaks, as the timesheet counts them.
    /// </summary>
    [JsonIgnore]
    public decimal PaidHours => ShiftHours - UnpaidBreaks;

    [JsonIgnore] public ValidationResult ValidationResult => Validator.Validate(this);

    private decimal BreakHours(string category) => TimecardBreaks
        .Where(x => x.AcceptedStatus && x.Type.Category() == category)
        .Sum(x => x.Hours);

    /// <summary>
    /// Breaks are copied one by one; Employee, Workplace and the change list are shared with the
    /// original.
    /// </summary>
    public EmployeeTimecardDto Copy()
    {
        return new EmployeeTimecardDto
        {
            PublicId = PublicId,
            EmployeePId = EmployeePId,
            Employee = Employee,
            WorkplacePId = WorkplacePId,
            Workplace = Workplace,
            Status = Status,
            ClockIn = ClockIn,
            ClockOut = ClockOut,
            ClockInNote = ClockInNote,
            ClockOutNote = ClockOutNote,
            TimecardBreaks = TimecardBreaks.Select(x => x.Copy()).ToList(),
            TimecardChanges = TimecardChanges,
        };
    }
}
