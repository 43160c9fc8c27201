/*
 * Fluxor reducers that return a new EmployeeBenefitState for each action. Reset and list update
 * work like the earning-code reducers. Selecting a benefit also feeds the chosen benefit back
 * through the current list.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeBenefitCase.Actions;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeBenefitCase;

public static class EmployeeBenefitReducers
{
    [ReducerMethod]
    public static EmployeeBenefitState ResetEmployeeBenefitStateAction(EmployeeBenefitState state, ResetEmployeeBenefitStateAction action)
    {
        return state.ResetState();
    }

    [ReducerMethod]
    public static EmployeeBenefitState UpdateEmployeeBenefitsAction(EmployeeBenefitState state, UpdateEmployeeBenefitsAction action)
    {
        return new EmployeeBenefitState(employeeBenefits: action.EmployeeBenefits, selectedEmployeeBenefit: state.SelectedEmployeeBenefit);
    }

    [ReducerMethod]
    public static EmployeeBenefitState SelectEmployeeBenefitAction(EmployeeBenefitState state, SelectEmployeeBenefitAction action)
    {
        // Replace, from the shared extensions, gets a predicate that matches entries whose Id
        // equals the chosen benefit's Id, with that benefit as the replacement value. The ?. lets
        // a null benefit give a null Id here instead of throwing.
        return new EmployeeBenefitState(
            employeeBenefits: state.EmployeeBenefits.Replace(x => x.Id == action.EmployeeBenefit?.Id, action.EmployeeBenefit),
            selectedEmployeeBenefit: action.EmployeeBenefit
        );
    }
}
