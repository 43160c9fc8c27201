/*
 * Shared shape of the add and update pay schedule requests, so that one validator and one mapping
 * to CheckPaySchedule serve both.
 */
using System.Text.Json.Serialization;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Payroll.PaySchedule;

public interface IPayScheduleRequest {
    public string Name { get; set; }
    public bool Active { get; set; }
    public Enums.Check.CheckPayFrequency? Frequency { get; set; }
    public DateOnly? FirstPeriodEnd { get; set; }
    public DateOnly? FirstPayday { get; set; }
    public DateOnly? SecondPayday { get; set; }
    [JsonIgnore]
    ValidationResult ValidationResult => Validator.Validate(this);
    [JsonIgnore]
    public PayScheduleRequestValidator Validator { get; }
}
