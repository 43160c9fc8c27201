/*
 * Registers FluentValidation rules for a CheckCompanyBenefit in the constructor: three
 * single-property required checks, then three rules on the whole object for the effective dates
 * and the contribution fields. A full Validate or ValidateAsync call runs all of them, while
 * ValidateValue runs a property-filtered pass for one form field and returns plain error messages.
 */
using FluentValidation;

namespace PRIVETEC.Shared.DTOs.Check.Benefit;

/// <summary>
/// Rules of a company benefit, the same as an employee benefit's (CheckBenefitValidator) less the
/// employee and the HSA limit.
/// </summary>
public class CheckCompanyBenefitValidator : AbstractValidator<CheckCompanyBenefit>
{
    public CheckCompanyBenefitValidator()
    {
        RuleFor(x => x.Description)
            .NotEmpty().WithMessage("Description is required");
        
        RuleFor(x => x.BenefitType)
            .NotNull().WithMessage("Benefit Type is required");
        
        RuleFor(x => x.EffectiveStart)
            .NotNull().WithMessage("Effective Start Date is required");
        
        // Passes when EffectiveEnd is null, or when both dates are set and the end is on or after
        // the start. An end on the same day as the start passes, but an end with no start fails.
        RuleFor(x => x)
            .Must(x => x is { EffectiveEnd: not null, EffectiveStart: not null }  && x.EffectiveEnd >= x.EffectiveStart || 
                       x.EffectiveEnd == null) 
            .WithMessage("Effective End Date must be greater than Effective Start Date");
        
        // Fails only when the amount is set together with the percent or with the period amount.
        // Percent and period amount both set still pass, and so do all three left null.
        RuleFor(x => x)
            .Must(x => x is { CompanyContributionAmount: not null, CompanyContributionPercent: not null } == false && 
                       x is { CompanyContributionAmount: not null, CompanyPeriodAmount: not null } == false) 
            .WithMessage("Only one of Company Contribution Amount, Company Contribution Percent, or Company Period Amount must be set");
        
        // Same shape on the employee side: the employee amount excludes the other two, and nothing
        // else is compared.
        RuleFor(x => x)
            .Must(x => x is { EmployeeContributionAmount: not null, EmployeeContributionPercent: not null } == false && 
                       x is { EmployeeContributionAmount: not null, EmployeePeriodAmount: not null } == false) 
            .WithMessage("Only one of Employee Contribution Amount, Employee Contribution Percent, or Employee Period Amount must be set");
    }
    
    /// <summary>
    /// Runs only the rules bound to the named property, so the whole-object rules never run from a
    /// form field.
    /// </summary>
    public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        // The cast throws for any model that is not a CheckCompanyBenefit.
        var result = await ValidateAsync(
            ValidationContext<CheckCompanyBenefit>.CreateWithOptions((CheckCompanyBenefit)model, 
                x => x.IncludeProperties(propertyName)));
        
        return result.IsValid ? [] : result.Errors.Select(e => e.ErrorMessage);
    };
}
