/*
 * Loads the company record for a business and, on success, stores it in Fluxor state through
 * UpdateCompanyAction. The caller may name the business. Otherwise the business selected in
 * BusinessState is used.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Company;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase.Actions;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Models;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Payroll.Company;

public class CompanyQueries
{
    private readonly IState<BusinessState> _businessState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly ICompanyService _companyService;

    public CompanyQueries(IState<BusinessState> businessState, IDispatcher dispatcher,
        ISnackbarErrorHandler snackbarErrorHandler, ICompanyService companyService)
    {
        _businessState = businessState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _companyService = companyService;
    }

    public async Task<HttpResult<CheckCompany>> Get(Guid? businessPId = null, bool showSuccess = false,
        bool updateState = true)
    {
        // ??= fills in the selected business only when no id was passed. If neither exists, the
        // service receives null.
        businessPId ??= _businessState.Value.SelectedBusiness?.PublicId;
        var response = await _companyService.Get(businessPId);
        _snackbarErrorHandler.ShowResult(response, "Company fetched",
            showSuccess);

        // A failed response leaves the stored company untouched, while the snackbar call above
        // runs in every case.
        if (response.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdateCompanyAction(response.Data));
        }

        return response;
    }
}
