/*
 * Mutable DTO for one employee's line on a payroll, holding payments and reimbursements and
 * deriving gross totals from them. Construction and any change to the frequency or to the overtime
 * exemption input run the UpdatePassthroughValues extension, so dependent values stay current.
 */
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Wage;
using FluentValidation.Results;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Payroll.Payroll;

public class PayrollEmployeeItemDto
{
    public PayrollEmployeeItemDto()
    {
        // Property initializers run before this body, so the lists and Validator already exist
        // when the refresh runs.
        this.UpdatePassthroughValues();
    }

    public Guid PublicId { get; set; }

    public Guid PayrollPId { get; set; }

    public PayrollEmployee? Employee { get; set; }

    public CheckPaymentMethod PaymentMethod { get; set; }

    public List<PayrollEmployeePaymentDto> Payments { get; set; } = [];
    public List<PayrollEmployeeReimbursementDto> Reimbursements { get; set; } = [];

    public FlsaOvertimeExemptionStatus FlsaOvertimeExemptionStatus { get; set; }

    public CheckSupplementalTaxCalcMethod SupplementalTaxCalcMethod { get; set; }

    private CheckPayFrequency? _frequency;
    /// <summary>
    /// Not serialized, so a deserialized item has a null frequency until the payroll sets it.
    /// </summary>
    [JsonIgnore]
    public CheckPayFrequency? Frequency { 
        get => _frequency; 
        set 
        {
            _frequency = value;
            this.UpdatePassthroughValues();
        }
    }

    [JsonIgnore]
    public decimal GrossPay => GrossEarnings + GrossReimbursements;

    [JsonIgnore]
    public decimal GrossEarnings => Payments.Sum(x => x.GrossEarnings);

    /// <summary>
    /// Null amounts count as zero; for example, amounts 10, null and 5 sum to 15.
    /// </summary>
    [JsonIgnore]
    public decimal GrossReimbursements => Reimbursements.Sum(x => x.Amount ?? 0);

    /// <summary>
    /// Runs the validator anew on each read.
    /// </summary>
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);

    [JsonIgnore]
    public PayrollEmployeeItemDtoValidator Validator { get; } = new();

    /// <summary>
    /// Binding to this property instead of FlsaOvertimeExemptionStatus makes a change trigger the
    /// refresh; setting the plain property does not.
    /// </summary>
    public FlsaOvertimeExemptionStatus FlsaOvertimeExemptionStatusInput
    {
        get => FlsaOvertimeExemptionStatus;
        set
        {
            FlsaOvertimeExemptionStatus = value;
            this.UpdatePassthroughValues();
        }
    }
}
