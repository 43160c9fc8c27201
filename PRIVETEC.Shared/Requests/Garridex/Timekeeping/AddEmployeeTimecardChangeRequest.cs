/*
 * Carries an edit to an employee timecard's workplace, status and clock times, and turns it into a
 * change record that pairs each original value with its new one. A request is seeded from the
 * current timecard, edited and checked through ValidationResult. It is then given the stored
 * timecard and the acting user in GenerateChange.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.Models.Account;
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Requests.Garridex.Timekeeping;

public class AddEmployeeTimecardChangeRequest
{
    [JsonIgnore]
    public AddEmployeeTimecardChangeRequestValidator Validator { get; } = new AddEmployeeTimecardChangeRequestValidator();

    public AddEmployeeTimecardChangeRequest()
    {
    }

    /// <summary>
    /// Starts every new value at the timecard's current value, so an unedited request yields a
    /// change whose original and new values match. The reason defaults to null.
    /// </summary>
    public AddEmployeeTimecardChangeRequest(EmployeeTimecardDto timecard, string modifiedReason = null)
    {
        TimecardPId = timecard.PublicId;
        NewWorkplacePId = timecard.WorkplacePId;
        NewStatus = timecard.Status;
        NewClockIn = timecard.ClockIn;
        NewClockOut = timecard.ClockOut;
        ModifiedReason = modifiedReason;
        Timecard = timecard;
    }

    public Guid? TimecardPId { get; set; }
    public Guid? NewWorkplacePId { get; set; }
    public TimecardStatus NewStatus { get; set; }
    public DateTimeOffset? NewClockIn { get; set; }
    public DateTimeOffset? NewClockOut { get; set; }
    public string ModifiedReason { get; set; }
    public EmployeeTimecardDto Timecard { get; set; }

    [JsonIgnore] public ValidationResult ValidationResult => Validator.Validate(this);

    /// <summary>
    ///     Generates the change DTO using validated request data
    ///     This method should only be called after validation has passed
    /// </summary>
    public EmployeeTimecardChangeDto GenerateChange(
        EmployeeTimecardDto timecard,
        BusinessUserModel businessUser)
    {
        // Originals are read from the timecard argument, not from the Timecard property. The
        // modifier details and the UTC time are captured when this runs.
        return new EmployeeTimecardChangeDto
        {
            TimecardPId = TimecardPId,
            OriginalWorkplacePId = timecard.WorkplacePId,
            OriginalStatus = timecard.Status,
            OriginalClockIn = timecard.ClockIn,
            OriginalClockOut = timecard.ClockOut,
            NewWorkplacePId = NewWorkplacePId,
            NewStatus = NewStatus,
            NewClockIn = NewClockIn,
            NewClockOut = NewClockOut,
            ModifiedById = businessUser.Id,
            ModifiedByName = businessUser.FullName,
            ModifiedByEmail = businessUser.Email,
            ModifiedByPhone = businessUser.Phone,
            ModifiedReason = ModifiedReason,
            ModifiedDateUtc = DateTime.UtcNow
        };
    }
}
