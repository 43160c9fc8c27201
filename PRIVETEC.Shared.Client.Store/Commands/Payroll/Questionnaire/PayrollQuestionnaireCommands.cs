/*
 * Sends payroll questionnaire creates and updates through the questionnaire service, reports each
 * outcome through the snackbar handler, and on success with updateState set dispatches the
 * returned questionnaire to the store. Both methods dispatch the same update action, so the
 * store's questionnaire becomes the server's copy whether it was just created or edited. No store
 * state is read here, and the HttpResult is returned unchanged to the caller.
 */
using PRIVETEC.Shared.Client.Handlers;
using Fluxor;
using PRIVETEC.Shared.Client.Payroll.Company;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollQuestionnaireCase.Actions;

namespace PRIVETEC.Shared.Client.Store.Commands.Payroll.Questionnaire
{
    public class PayrollQuestionnaireCommands(
        IDispatcher dispatcher,
        ISnackbarErrorHandler snackbarErrorHandler,
        IPayrollQuestionnaireService questionnaireService)
    {
        private readonly IDispatcher _dispatcher = dispatcher;
        private readonly ISnackbarErrorHandler _snackbarErrorHandler = snackbarErrorHandler;
        private readonly IPayrollQuestionnaireService _questionnaireService = questionnaireService;

        public async Task<HttpResult<CheckQuestionnaireModel>> Create(CheckQuestionnaireModel questionnaire, bool showSuccess = true, bool updateState = true)
        {
            HttpResult<CheckQuestionnaireModel> result = await _questionnaireService.Create(questionnaire);
            
            _snackbarErrorHandler.ShowResult(result, "Questionnaire Created", showSuccess);
            
            if (result.Succeeded && updateState)
            {
                // Data is dereferenced only after Succeeded is true, and the server's copy, not
                // the questionnaire passed in, is what goes to the store.
                _dispatcher.Dispatch(new UpdatePayrollQuestionnaireAction(result.Data!));
            }

            return result;
        }
        
        public async Task<HttpResult<CheckQuestionnaireModel>> Update(CheckQuestionnaireModel questionnaire, bool showSuccess = true, bool updateState = true)
        {
            HttpResult<CheckQuestionnaireModel> result = await _questionnaireService.Update(questionnaire);

            _snackbarErrorHandler.ShowResult(result, "Questionnaire Updated", showSuccess);

            if (result.Succeeded && updateState)
            {
                _dispatcher.Dispatch(new UpdatePayrollQuestionnaireAction(result.Data!));
            }

            return result;
        }
    }
}
