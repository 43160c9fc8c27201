/*
 * Loads company benefits and, unless told otherwise, pushes them into the Fluxor store. Get loads
 * one benefit by its id and dispatches it as the selected benefit. GetAll loads the benefits for
 * the business currently selected in BusinessState and dispatches them as the benefit list. Both
 * pass the response to the snackbar handler first. Only a successful response with updateState
 * true reaches the dispatcher, and the response is returned either way so callers can inspect
 * failures.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Benefit;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyBenefitCase.Actions;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.Models;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Payroll.Benefit;

public class CompanyBenefitQueries
{
    private readonly IState<BusinessState> _businessState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly ICompanyBenefitService _companyBenefitService;

    public CompanyBenefitQueries(IState<BusinessState> businessState, IDispatcher dispatcher,
        ISnackbarErrorHandler snackbarErrorHandler, ICompanyBenefitService companyBenefitService)
    {
        _businessState = businessState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _companyBenefitService = companyBenefitService;
    }

    /// <summary>
    /// Passing updateState false lets a caller read a benefit without changing the selection held
    /// in the store.
    /// </summary>
    public async Task<HttpResult<CheckCompanyBenefit>> Get(string benefitId, bool showSuccess = false,
        bool updateState = true)
    {
        var response = await _companyBenefitService.Get(benefitId);
        _snackbarErrorHandler.ShowResult(response, "Benefit Fetched",
            showSuccess);

        if (response.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new SelectCompanyBenefitAction(response.Data));
        }

        return response;
    }

    public async Task<HttpResult<List<CheckCompanyBenefit>>> GetAll(bool showSuccess = false, bool updateState = true)
    {
        // When no business is selected this is null, and the service is still called with null.
        var selectedBusinessPId = _businessState.Value.SelectedBusiness?.PublicId;
        var response = await _companyBenefitService.GetAll(selectedBusinessPId);
        _snackbarErrorHandler.ShowResult(response, "Benefits Fetched",
            showSuccess);

        if (response.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdateCompanyBenefitsAction(response.Data));
        }

        return response;
    }
}
