/*
 * Updates the paper check number of a contractor payment through the service and reports the
 * outcome in a snackbar. On success, it writes the returned number into the matching payment of
 * the selected check payroll and then dispatches UpdateCheckPayrollAction. The payment object held
 * in PayrollState is changed in place, and the dispatch passes that same check payroll back
 * through the store.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Payroll;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Responses.Payroll;
using PRIVETEC.Shared.Requests.Payroll;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;

public class ContractorPaymentCommands
{
    private readonly IState<PayrollState> _payrollState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IContractorPaymentService _contractorPaymentService;

    public ContractorPaymentCommands(
        IState<PayrollState> payrollState,
        IDispatcher dispatcher,
        ISnackbarErrorHandler snackbarErrorHandler,
        IContractorPaymentService contractorPaymentService)
    {
        _payrollState = payrollState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _contractorPaymentService = contractorPaymentService;
    }

    public async Task<HttpResult<UpdateContractorPaymentCheckNumberResponse>> UpdateCheckNumber(
        UpdateContractorPaymentCheckNumberRequest request,
        bool showSuccess = true,
    bool updateState = true)
    {
        var response = await _contractorPaymentService.UpdateCheckNumber(request);
        _snackbarErrorHandler.ShowResult(response, "Check Number Updated", showSuccess);

        // If successful, update the check payroll in the state (only if it exists)
        if (response.Succeeded && updateState)
        {
            // This reads SelectedCheckPayroll, not SelectedPayroll, so only the check payroll held
            // in state is affected.
            var checkPayroll = _payrollState.Value.SelectedCheckPayroll;
            if (checkPayroll is null)
            {
                return response;
            }

            // The payment is matched by the ContractorPaymentId in the response. If the check
            // payroll has no ContractorPayments list or no payment matches, nothing is changed or
            // dispatched.
            var contractorPayment = checkPayroll?.ContractorPayments?.FirstOrDefault(x => x.Id == response.Data.ContractorPaymentId);
            if (contractorPayment is null)
            {
                return response;
            }

            // The value written is the CheckNumber returned by the server, not the one in the
            // request.
            contractorPayment.PaperCheckNumber = response.Data.CheckNumber;
            _dispatcher.Dispatch(new UpdateCheckPayrollAction(checkPayroll));
        }

        return response;
    }
}
