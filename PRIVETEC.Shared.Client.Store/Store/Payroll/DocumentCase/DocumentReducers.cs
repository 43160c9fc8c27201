/*
 * Fluxor reducers for DocumentState. Each update action swaps one of the four lists and copies the
 * other three from the current state, so loading one kind of document leaves the rest in place.
 * Reset empties all four.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.DocumentCase.Actions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.DocumentCase;

public static class DocumentReducers
{
    [ReducerMethod]
    public static DocumentState ResetDocumentStateAction(DocumentState state, ResetDocumentStateAction action)
    {
        // The parameterless constructor leaves all four lists null, the same as GetInitialState.
        return new DocumentState();
    }

    [ReducerMethod]
    public static DocumentState UpdateCompanyAuthorizationDocumentsAction(
        DocumentState state,
        UpdateCompanyAuthorizationDocumentsAction action)
    {
        // Arguments follow the constructor's order: company authorization, company tax, employee
        // tax, contractor tax.
        return new DocumentState(action.CompanyAuthorizationDocuments,state.CompanyTaxDocuments,state.EmployeeTaxDocuments,state.ContractorTaxDocuments);
    }
    [ReducerMethod]
    public static DocumentState UpdateCompanyTaxDocumentsAction(
        DocumentState state,
        UpdateCompanyTaxDocumentsAction action)
    {
        return new DocumentState(state.CompanyAuthorizationDocuments,action.CompanyTaxDocuments,state.EmployeeTaxDocuments,state.ContractorTaxDocuments);
    }
    [ReducerMethod]
    public static DocumentState UpdateEmployeeTaxDocumentsAction(
        DocumentState state,
        UpdateEmployeeTaxDocumentsAction action)
    {
        return new DocumentState(state.CompanyAuthorizationDocuments,state.CompanyTaxDocuments,action.EmployeeTaxDocuments,state.ContractorTaxDocuments);
    }
    [ReducerMethod]
    public static DocumentState UpdateContractorTaxDocumentsAction(
        DocumentState state,
        UpdateContractorTaxDocumentsAction action)
    {
        return new DocumentState(state.CompanyAuthorizationDocuments,state.CompanyTaxDocuments,state.EmployeeTaxDocuments,action.ContractorTaxDocuments);
    }
}
