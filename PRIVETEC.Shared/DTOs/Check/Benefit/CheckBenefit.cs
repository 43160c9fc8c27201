/*
 * Models one employee benefit for JSON exchange using snake_case names, and carries client-side
 * validation with it. The benefit type is held twice: as an enum in a private field and as its
 * enum-member string inside Metadata. Every write through either BenefitType property updates both
 * copies. Reads prefer the field and fall back to parsing the metadata string, so a benefit
 * rebuilt from metadata alone still reports its type. Copy returns a new instance with the same
 * values and a copied Metadata.
 */
using PRIVETEC.Shared.DTOs.Check.Employee;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.JsonConverters;
using FluentValidation.Results;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Benefit;

public class CheckBenefit
{
    public CheckBenefit() { }
    
    public CheckBenefit(string? employeeId)
    {
        Employee = employeeId;
    }
    
    public CheckBenefit(CheckEmployee? employee)
    {
        // A null employee leaves Employee null, which the validator then rejects as empty.
        Employee = employee?.Id;
    }

    /// <summary>
    /// Stays null until a BenefitType setter runs; until then, reads fall back to the string in
    /// Metadata.
    /// </summary>
    private CheckBenefitType? _benefitType = null;
    
    [JsonPropertyName("id")]
    public string? Id { get; set; }
    
    [JsonPropertyName("source")]
    public string? Source { get; set; }
    
    [JsonPropertyName("employee")]
    public string? Employee { get; set; }
    
    [JsonPropertyName("company_benefit")]
    public string? CompanyBenefit { get; set; }
    
    [JsonPropertyName("description")]
    public string? Description { get; set; }
    
    [JsonPropertyName("hsa_contribution_limit")]
    public CheckHSAContributionLimit? HSAContributionLimit { get; set; }
    
    [JsonPropertyName("period")]
    public CheckBenefitPeriod? Period { get; set; }
    
    [JsonPropertyName("effective_start")]
    [JsonConverter(typeof(JsonCheckDateConverter))]
    public DateTime? EffectiveStart { get; set; }
    
    [JsonPropertyName("effective_end")]
    [JsonConverter(typeof(JsonCheckDateConverter))]
    public DateTime? EffectiveEnd { get; set; }
    
    [JsonPropertyName("company_contribution_amount")]
    public decimal? CompanyContributionAmount { get; set; }
    
    [JsonPropertyName("company_contribution_percent")]
    public double? CompanyContributionPercent { get; set; }
    
    [JsonPropertyName("company_period_amount")]
    public decimal? CompanyPeriodAmount { get; set; }
    
    [JsonPropertyName("employee_contribution_amount")]
    public decimal? EmployeeContributionAmount { get; set; }
    
    [JsonPropertyName("employee_contribution_percent")]
    public double? EmployeeContributionPercent { get; set; }
    
    [JsonPropertyName("employee_period_amount")]
    public decimal? EmployeePeriodAmount { get; set; }
    
    [JsonPropertyName("metadata")] 
    public CheckEmployeeBenefitMetadata? Metadata { get; set; } = new();
    
    /// <summary>
    /// JSON-facing view of the type. When CompanyBenefit holds non-blank text the getter yields
    /// null, so the type is only sent for benefits not tied to a company benefit. For example, with
    /// CompanyBenefit set and type HSA, this returns null while BenefitType still returns HSA.
    /// </summary>
    [JsonPropertyName("benefit")]
    public CheckBenefitType? BenefitTypeSerialized
    {
        get
        {
            return !string.IsNullOrWhiteSpace(CompanyBenefit) ? null : BenefitType;
        }
        set
        {
            // A null arriving from JSON is ignored, so it cannot wipe a type already set or
            // already stored in Metadata.
            if (value == null) return;
            
            // Requires Metadata to be non-null; the default new() instance meets this unless
            // Metadata was replaced with null.
            Metadata!.BenefitType = value.Value.EnumMemberValue();
            _benefitType = value;
        }
    }
    
    [JsonIgnore] 
    public CheckBenefitType? BenefitType
    {
        // Example: with the field unset and Metadata.BenefitType holding HSA's enum-member string,
        // the parse returns HSA.
        get => _benefitType ?? Metadata?.BenefitType?.ToEnumMemberEnum<CheckBenefitType>();
        set
        {
            // Unlike the serialized setter, a null here clears both the metadata string and the
            // field.
            Metadata!.BenefitType = value?.EnumMemberValue();
            _benefitType = value;
        }
    }
    
    [JsonIgnore] public CheckBenefitValidator Validator { get; } = new();
    
    /// <summary>
    /// Runs the validator again on every read, so the result reflects the current values.
    /// </summary>
    [JsonIgnore] public ValidationResult ValidationResult => Validator.Validate(this);
    
    public CheckBenefit Copy()
    {
        // BenefitType is assigned before Metadata, so its setter first writes into the fresh
        // default metadata, and the copied Metadata then replaces that object. The private field
        // still carries the type.
        return new CheckBenefit()
        {
            Id = Id,
            Source = Source,
            Employee = Employee,
            CompanyBenefit = CompanyBenefit,
            Description = Description,
            BenefitType = BenefitType,
            HSAContributionLimit = HSAContributionLimit,
            Period = Period,
            EffectiveStart = EffectiveStart,
            EffectiveEnd = EffectiveEnd,
            CompanyContributionAmount = CompanyContributionAmount,
            CompanyContributionPercent = CompanyContributionPercent,
            CompanyPeriodAmount = CompanyPeriodAmount,
            EmployeeContributionAmount = EmployeeContributionAmount,
            EmployeeContributionPercent = EmployeeContributionPercent,
            EmployeePeriodAmount = EmployeePeriodAmount,
            Metadata = Metadata?.Copy()
        };
    }
}
