/*
 * Fluxor feature that holds the loaded employee benefits as CheckBenefit objects and the selected
 * one, both null at start. Fluxor uses GetName and GetInitialState when it registers the feature.
 * ResetState returns a new initial state without reading the current instance.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeBenefitCase.Actions;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using Fluxor;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeBenefitCase;

public class EmployeeBenefitState : Feature<EmployeeBenefitState>
{
    public EmployeeBenefitState(List<CheckBenefit>? employeeBenefits = null, CheckBenefit? selectedEmployeeBenefit = null)
    {
        EmployeeBenefits = employeeBenefits;
        SelectedEmployeeBenefit = selectedEmployeeBenefit;
    }

    /// <summary>
    /// Stays null until UpdateEmployeeBenefitsAction supplies a list. The select reducer passes
    /// this value to Replace.
    /// </summary>
    public List<CheckBenefit>? EmployeeBenefits { get; set; }
    public CheckBenefit? SelectedEmployeeBenefit { get; set; }

    #region Methods

    public override string GetName() => "Employee Benefit State";

    protected override EmployeeBenefitState GetInitialState() => new(employeeBenefits: null, selectedEmployeeBenefit: null);

    public EmployeeBenefitState ResetState() => GetInitialState();

    #endregion Methods
}
