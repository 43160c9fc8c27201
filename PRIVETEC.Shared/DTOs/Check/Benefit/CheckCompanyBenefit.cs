/*
 * Holds a company-level benefit in the payroll provider's JSON shape, mapped field by field
 * through snake_case property names. It checks itself through its own validator. It serves as the
 * template for employee benefits: GetEmployeeBenefit carries its terms over and links back by Id,
 * and Copy gives an independent duplicate for editing.
 */
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.JsonConverters;
using FluentValidation.Results;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Benefit;

/// <summary>
/// Benefit offered by the company; employee benefits (CheckBenefit) point at it through
/// CompanyBenefit.
/// </summary>
public class CheckCompanyBenefit
{
    /// <summary>
    /// This is the parameterless form System.Text.Json uses when building the object from JSON;
    /// Company stays null.
    /// </summary>
    public CheckCompanyBenefit() { }
    
    /// <summary>
    /// Fills only Company at creation; every other member starts null.
    /// </summary>
    public CheckCompanyBenefit(string? companyId)
    {
        Company = companyId;
    }
    
    [JsonPropertyName("id")]
    public string? Id { get; set; }
    
    /// <summary>
    /// Set when the benefit comes from an outside source rather than being entered here; such a
    /// benefit is shown read-only.
    /// </summary>
    [JsonPropertyName("source")]
    public string? Source { get; set; }
    
    [JsonPropertyName("company")]
    public string? Company { get; set; }
    
    [JsonPropertyName("benefit")]
    public CheckBenefitType? BenefitType { get; set; }
    
    [JsonPropertyName("description")]
    public string? Description { get; set; }
    
    [JsonPropertyName("period")]
    public CheckBenefitPeriod? Period { get; set; }
    
    /// <summary>
    /// Both effective dates are read and written through JsonCheckDateConverter instead of the
    /// serializer's default DateTime handling.
    /// </summary>
    [JsonPropertyName("effective_start")]
    [JsonConverter(typeof(JsonCheckDateConverter))]
    public DateTime? EffectiveStart { get; set; }
    
    [JsonPropertyName("effective_end")]
    [JsonConverter(typeof(JsonCheckDateConverter))]
    public DateTime? EffectiveEnd { get; set; }
    
    /// <summary>
    /// Each side has a fixed amount (decimal), a percent (double) and a per-period amount; the
    /// company and employee triples mirror each other.
    /// </summary>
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
    
    /// <summary>
    /// Each instance owns its validator; JsonIgnore keeps it and ValidationResult out of the
    /// payload.
    /// </summary>
    [JsonIgnore] public CheckCompanyBenefitValidator Validator { get; } = new();
    
    /// <summary>
    /// Runs every rule again on each read, so read it once per check rather than once per field.
    /// </summary>
    [JsonIgnore] public ValidationResult ValidationResult => Validator.Validate(this);
    
    /// <summary>
    /// A new benefit for the employee, linked to this company benefit and starting from its type,
    /// dates and contributions.
    /// </summary>
    public CheckBenefit GetEmployeeBenefit(string? employeeId)
    {
        // Source and Company are not carried over: the employee id comes from the CheckBenefit
        // constructor and CompanyBenefit = Id links back here. An unsaved company benefit (null
        // Id) therefore yields an unlinked employee benefit.
        return new CheckBenefit(employeeId)
        {
            CompanyBenefit = Id,
            Description = Description,
            BenefitType = BenefitType,
            Period = Period,
            EffectiveStart = EffectiveStart,
            EffectiveEnd = EffectiveEnd,
            CompanyContributionAmount = CompanyContributionAmount,
            CompanyContributionPercent = CompanyContributionPercent,
            CompanyPeriodAmount = CompanyPeriodAmount,
            EmployeeContributionAmount = EmployeeContributionAmount,
            EmployeeContributionPercent = EmployeeContributionPercent,
            EmployeePeriodAmount = EmployeePeriodAmount,
        };
    }
    
    /// <summary>
    /// Every copied member is a string, enum, date or number, so edits to the copy leave this one
    /// untouched; the copy gets a fresh validator.
    /// </summary>
    public CheckCompanyBenefit Copy()
    {
        return new CheckCompanyBenefit()
        {
            Id = Id,
            Source = Source,
            Company = Company,
            BenefitType = BenefitType,
            Description = Description,
            Period = Period,
            EffectiveStart = EffectiveStart,
            EffectiveEnd = EffectiveEnd,
            CompanyContributionAmount = CompanyContributionAmount,
            CompanyContributionPercent = CompanyContributionPercent,
            CompanyPeriodAmount = CompanyPeriodAmount,
            EmployeeContributionAmount = EmployeeContributionAmount,
            EmployeeContributionPercent = EmployeeContributionPercent,
            EmployeePeriodAmount = EmployeePeriodAmount,
        };
    }
}
