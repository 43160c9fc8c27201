/*
 * Request body for editing an existing pay schedule identified by PublicId. It shares the
 * interface and validator with the add request but has no BusinessPId.
 */
using System.Text.Json.Serialization;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Payroll.PaySchedule;

public class UpdatePayScheduleRequest : IPayScheduleRequest {
    public Guid PublicId { get; set; }
    /// <summary>
    /// Unlike the add request, Name starts as null and Active as false when they are not set.
    /// </summary>
    public string Name { get; set; }
    public bool Active { get; set; }
    public Enums.Check.CheckPayFrequency? Frequency { get; set; }
    public DateOnly? FirstPeriodEnd { get; set; }
    public DateOnly? FirstPayday { get; set; }
    public DateOnly? SecondPayday { get; set; }
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
    [JsonIgnore]
    public PayScheduleRequestValidator Validator { get; } = new();
}
