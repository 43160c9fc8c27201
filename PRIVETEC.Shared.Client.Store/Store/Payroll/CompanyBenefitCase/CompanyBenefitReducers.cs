/*
 * Fluxor reducers for company benefits, each building a new state from the incoming one and the
 * action. Reset hands back the initial values, update swaps the list and keeps the selection, and
 * select stores the chosen benefit and feeds it into the list.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyBenefitCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyBenefitCase;

public static class CompanyBenefitReducers 
{
    [ReducerMethod]
    public static CompanyBenefitState ResetCompanyBenefitStateAction(CompanyBenefitState state, ResetCompanyBenefitStateAction action)
       => state.ResetState();

    /// <summary>
    /// The selection is kept even if the new list lacks its Id.
    /// </summary>
    [ReducerMethod]
    public static CompanyBenefitState UpdateCompanyBenefitsAction(CompanyBenefitState state, UpdateCompanyBenefitsAction action)
        => new CompanyBenefitState(action.CompanyBenefits, state.SelectedCompanyBenefit);

    /// <summary>
    /// List items are matched by Id against the chosen benefit; the Replace extension receives the
    /// predicate and that benefit, and its result becomes the new list.
    /// </summary>
    [ReducerMethod]
    public static CompanyBenefitState SelectCompanyBenefitAction(CompanyBenefitState state, SelectCompanyBenefitAction action)
        => new CompanyBenefitState(
            state.CompanyBenefits.Replace(x => x.Id == action.CompanyBenefit?.Id, action.CompanyBenefit),
            action.CompanyBenefit);
}
