/*
 * Creates and updates payroll companies, and links a new company to the business selected in
 * BusinessState. Add wraps the company in a CreateCompanyRequest with the selected business's
 * PublicId, awaits the company service and reports through the snackbar handler. On success with
 * updateState set, it records the new company id on that business before dispatching the company
 * itself. Update only dispatches the returned company.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Company;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase.Actions;
using PRIVETEC.Shared.Company;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Models;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Commands.Payroll.Company;

public class CompanyCommands
{
    private readonly IState<BusinessState> _businessState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly ICompanyService _companyService;

    public CompanyCommands(IState<BusinessState> businessState, IDispatcher dispatcher, ISnackbarErrorHandler snackbarErrorHandler, ICompanyService companyService)
    {
        _businessState = businessState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _companyService = companyService;
    }

    public async Task<HttpResult<CheckCompany>> Add(CheckCompany? company, bool showSuccess = true,
        bool updateState = true)
    {
        // Read before the await, so the request and the later link both use the business that was
        // selected when Add started.
        var businessModel = _businessState.Value.SelectedBusiness;
        // With no business selected, PublicId is passed as null.
        var request = new CreateCompanyRequest(businessModel?.PublicId, company );

        var result = await _companyService.Add(request);

        _snackbarErrorHandler.ShowResult(result, "Company Added", showSuccess);
        if (result.Succeeded && updateState)
        {
            // The business is only linked when one was selected; the company state is updated either way.
            if (businessModel != null)
            {
                // Sets the id on the business object taken from state, then dispatches
                // UpdateBusinessAction with that same object.
                businessModel.CheckCompanyId = result.Data.Id;
                _dispatcher.Dispatch(new UpdateBusinessAction(businessModel));
            }
            _dispatcher.Dispatch(new UpdateCompanyAction(result.Data));
        }

        return result;
    }

    public async Task<HttpResult<CheckCompany>> Update(CheckCompany? company, bool showSuccess = true,
        bool updateState = true)
    {
        var result = await _companyService.Update(company);

        _snackbarErrorHandler.ShowResult(result, "Company Updated", showSuccess);
        if (result.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdateCompanyAction(result.Data));
        }

        return result;
    }
}
