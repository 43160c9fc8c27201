/*
 * Fetches the payroll questionnaire for the business selected in BusinessState and, on success
 * with updateState true, dispatches it into the store. The caller cannot name a different
 * business. The snackbar handler sees the result first, and the result is returned in every case.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Company;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollQuestionnaireCase.Actions;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Models;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Payroll.Questionnaire;

public class PayrollQuestionnaireQueries
{
    private readonly IState<BusinessState> _businessState;
    private readonly IDispatcher           _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IPayrollQuestionnaireService _payrollQuestionnaireService;

    public PayrollQuestionnaireQueries(IState<BusinessState> businessState, IDispatcher dispatcher,
        ISnackbarErrorHandler                              snackbarErrorHandler, IPayrollQuestionnaireService payrollQuestionnaireService)
    {
        _businessState             = businessState;
        _dispatcher                = dispatcher;
        _snackbarErrorHandler      = snackbarErrorHandler;
        _payrollQuestionnaireService            = payrollQuestionnaireService;
    }
    
    public async Task<HttpResult<CheckQuestionnaireModel>> Get(bool showSuccess = false, bool updateState = true)
    {
        // The selected business is read once at the start of the call, so a business selected
        // while the request is in flight does not affect it. With no business selected, the value
        // is null and is passed to the service as is.
        var businessPId = _businessState.Value.SelectedBusiness?.PublicId;

        // Api Request
        var result = await _payrollQuestionnaireService.Get(businessPId);
         
        _snackbarErrorHandler.ShowResult(result, $"Questionnaire Fetched",  showSuccess);

        // Update State
        if (result.Succeeded && updateState) _dispatcher.Dispatch(new UpdatePayrollQuestionnaireAction(result.Data));
        return result;
    }
}
