/*
 * Request body for creating a pay schedule under a business. It carries the shared
 * IPayScheduleRequest fields plus BusinessPId, and owns one validator instance for its lifetime.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Extensions;
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Payroll.PaySchedule;

public class AddPayScheduleRequest : IPayScheduleRequest {
    public Guid BusinessPId { get; set; }
    public string Name { get; set; } = string.Empty;
    public bool Active { get; set; } = true;
    public Enums.Check.CheckPayFrequency? Frequency { get; set; }
    public DateOnly? FirstPeriodEnd { get; set; }
    public DateOnly? FirstPayday { get; set; }
    public DateOnly? SecondPayday { get; set; }
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
    [JsonIgnore]
    public PayScheduleRequestValidator Validator { get; } = new();
}
