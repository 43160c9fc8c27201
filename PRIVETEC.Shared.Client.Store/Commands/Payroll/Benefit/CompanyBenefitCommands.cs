/*
 * Keeps the company benefit list in the store in step with create, update and delete calls to the
 * company benefit service. Each method awaits the service and reports through the snackbar
 * handler. Only on success with updateState set does it edit the list read from the current
 * CompanyBenefitState and dispatch UpdateCompanyBenefitsAction with the whole list. State is read
 * after the await returns, so the list used is the one current at that moment.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Benefit;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyBenefitCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyBenefitCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeBenefitCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Commands.Payroll.Benefit;

public class CompanyBenefitCommands
{
    #region SETUP

    private readonly IState<CompanyBenefitState> _companyBenefitState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;

    private readonly ICompanyBenefitService _companyBenefitService;

    public CompanyBenefitCommands(IState<CompanyBenefitState> companyBenefitState,
        IDispatcher dispatcher, ISnackbarErrorHandler snackbarErrorHandler, ICompanyBenefitService companyBenefitService)
    {
        _companyBenefitState = companyBenefitState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _companyBenefitService = companyBenefitService;
    }

    #endregion SETUP

    public async Task<HttpResult<CheckCompanyBenefit>> Add(CheckCompanyBenefit? benefit, bool showSuccess = true,
        bool updateState = true)
    {
        var result = await _companyBenefitService.Create(benefit);

        _snackbarErrorHandler.ShowResult(result, "Benefit Added", showSuccess);
        if (result.Succeeded && updateState)
        {
            // Adds to the list object held by the current state, then dispatches that same list.
            // If CompanyBenefits is null, nothing is added and the action carries null.
            _companyBenefitState.Value.CompanyBenefits?.Add(result.Data!);
            _dispatcher.Dispatch(new UpdateCompanyBenefitsAction(_companyBenefitState.Value.CompanyBenefits));
        }

        return result;
    }

    public async Task<HttpResult<CheckCompanyBenefit>> Update(CheckCompanyBenefit? benefit, bool showSuccess = true,
        bool updateState = true)
    {
        var result = await _companyBenefitService.Update(benefit);

        _snackbarErrorHandler.ShowResult(result, "Benefit Updated", showSuccess);
        if (result.Succeeded && updateState)
        {
            var items = _companyBenefitState.Value.CompanyBenefits;
            // Matches by the id of the benefit that was sent, not the returned one. The result of
            // Replace is reassigned, so the dispatched list is whatever Replace returns.
            items = items.Replace(x => x.Id == benefit.Id, result.Data);
            _dispatcher.Dispatch(new UpdateCompanyBenefitsAction(items));
        }

        return result;
    }

    public async Task<HttpResult> Delete(string? benefitId, bool showSuccess = true, bool updateState = true)
    {
        var result = await _companyBenefitService.Delete(benefitId);

        _snackbarErrorHandler.ShowResult(result, "Benefit Deleted", showSuccess);
        // The property pattern is false for a null result as well as a failed one, so state is
        // left alone in both cases.
        if (result is { Succeeded: true } && updateState)
        {
            var items = _companyBenefitState.Value.CompanyBenefits;
            // RemoveAll drops every entry with that id. A null list is skipped and dispatched as
            // null.
            items?.RemoveAll(x => x.Id == benefitId);
            _dispatcher.Dispatch(new UpdateCompanyBenefitsAction(items));
        }

        return result;
    }
}
