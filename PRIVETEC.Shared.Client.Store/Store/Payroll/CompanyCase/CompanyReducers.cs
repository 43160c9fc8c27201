/*
 * Fluxor reducers for the single company in state: reset empties it, and update replaces it
 * outright with the action's company.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase.Actions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;

public static class CompanyReducers 
{
    [ReducerMethod]
    public static CompanyState ResetCompanyStateAction(CompanyState state, ResetCompanyStateAction action)
       => state.ResetState();

    [ReducerMethod]
    public static CompanyState UpdateCompanyAction(CompanyState state, UpdateCompanyAction action)
        => new CompanyState(action.Company);
}
