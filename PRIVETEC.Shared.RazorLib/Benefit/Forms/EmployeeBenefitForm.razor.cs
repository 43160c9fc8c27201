/*
 * Backs a Blazor form that edits a CheckBenefit supplied by the parent, along with the button text
 * and the submit callback. The two percent toggles store their flag and clear whichever of the
 * fixed amount or the percent no longer applies. The period setter writes through to the benefit
 * and clears the fields of the mode that is not in use.
 */
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Benefit.Forms;

public partial class EmployeeBenefitForm : ComponentBase
{
    private bool _companyContributePercent;

    public bool CompanyContributePercent
    {
        get => _companyContributePercent;
        set
        {
            _companyContributePercent = value;
            // Turning percent on nulls the fixed amount and keeps the percent, and turning it off
            // does the reverse, so at most one of the pair holds a value.
            Benefit.CompanyContributionAmount = value
                ? null
                : Benefit.CompanyContributionAmount;
            Benefit.CompanyContributionPercent = value
                ? Benefit.CompanyContributionPercent
                : null;
        }
    }

    private bool _employeeContributePercent;

    public bool EmployeeContributePercent
    {
        get => _employeeContributePercent;
        set
        {
            _employeeContributePercent = value;
            // Same one-of-two rule as the company toggle, applied to the employee fields.
            Benefit.EmployeeContributionAmount = value
                ? null
                : Benefit.EmployeeContributionAmount;
            Benefit.EmployeeContributionPercent = value
                ? Benefit.EmployeeContributionPercent
                : null;
        }
    }

    [Parameter, EditorRequired]
    public CheckBenefit Benefit { get; set; } = null!;
    [Parameter, EditorRequired]
    public string ButtonText { get; set; } = null!;
    [Parameter, EditorRequired]
    public Func<Task> OnSubmitAsync { get; set; } = null!;

    private MudDatePicker _endPicker = null!;

    public CheckBenefitPeriod? BenefitPeriod
    {
        get => Benefit.Period;
        set
        {
            Benefit.Period = value;

            // With a period chosen, all four contribution amount and percent fields are cleared.
            if (value is not null)
            {
                Benefit.CompanyContributionAmount = null;
                Benefit.CompanyContributionPercent = null;
                Benefit.EmployeeContributionAmount = null;
                Benefit.EmployeeContributionPercent = null;
            }
            else
            {
                // With the period removed, the per-period amounts are cleared instead.
                Benefit.CompanyPeriodAmount = null;
                Benefit.EmployeePeriodAmount = null;
            }
        }
    }
}
