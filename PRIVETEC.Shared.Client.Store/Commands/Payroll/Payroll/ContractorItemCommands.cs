/*
 * Wraps the contractor item service so that each add, bulk update or remove call also shows its
 * result in a snackbar and, when asked, patches the selected payroll in the Fluxor PayrollState
 * and dispatches UpdatePayrollAction with it. Each method awaits the service first and reports the
 * result. It changes state only when the call succeeded and updateState is true. Update works
 * differently: it sends the contractor items already on the selected payroll together with the
 * selected business's PublicId, so edits must be made to that payroll in state before Update is
 * called.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Payroll;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Payroll;
using Fluxor;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;

namespace PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;

public class ContractorItemCommands
{
    private readonly IState<BusinessState> _businessState;
    private readonly IState<PayrollState> _payrollState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IContractorItemService _contractorItemService;

    public ContractorItemCommands(
        IState<BusinessState> businessState,
        IState<PayrollState> payrollState,
        IDispatcher dispatcher,
        ISnackbarErrorHandler snackbarErrorHandler,
        IContractorItemService contractorItemService)
    {
        _businessState = businessState;
        _payrollState = payrollState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _contractorItemService = contractorItemService;
    }

    /// <summary>
    /// The service response is returned unchanged whether or not state was patched, so callers can
    /// inspect Succeeded and Data themselves.
    /// </summary>
    public async Task<HttpResult<PayrollContractorItemDto>> Add(
        AddContractorItemRequest request,
        bool showSuccess = true,
        bool updateState = true)
    {
        var response = await _contractorItemService.Add(request);
        _snackbarErrorHandler.ShowResult(response, "Contractor Payment Added", showSuccess);

        if (response.Succeeded && updateState)
        {
            var payroll = _payrollState.Value.SelectedPayroll;
            // The new item is merged only into the payroll it belongs to. If no payroll is
            // selected, or the selected one has a different PublicId, the comparison is unequal
            // and the response is returned with state untouched.
            if (payroll?.PublicId != response.Data.PayrollPId)
            {
                return response;
            }
            payroll.AddContractorItem(response.Data);
            _dispatcher.Dispatch(new UpdatePayrollAction(payroll));
        }

        return response;
    }

    public async Task<HttpResult<List<PayrollContractorItemDto>>> Update(
        bool showSuccess = true,
        bool updateState = true)
    {
        var payroll = _payrollState.Value.SelectedPayroll;
        // Without a selected payroll there is nothing to send, so a default HttpResult is returned
        // without calling the service or showing a snackbar.
        if (payroll is null)
        {
            return new HttpResult<List<PayrollContractorItemDto>>();
        }

        // When no business is selected, the null PublicId is passed into the request as is.
        var businessPId = _businessState.Value.SelectedBusiness?.PublicId;
        var response = await _contractorItemService.Update(
            new UpdateContractorItemsRequest(payroll.ContractorItems, businessPId));

        _snackbarErrorHandler.ShowResult(response, "Contractor Payments Updated", showSuccess);

        if (response.Succeeded && updateState)
        {
            // The list returned by the server is applied through UpdateContractorItems, so state
            // reflects what came back rather than what was sent.
            payroll.UpdateContractorItems(response.Data);
            _dispatcher.Dispatch(new UpdatePayrollAction(payroll));
        }

        return response;
    }

    public async Task<HttpResult> Remove(
        Guid contractorItemPId,
        bool showSuccess = true,
        bool updateState = true)
    {
        var response = await _contractorItemService.Remove(contractorItemPId);
        _snackbarErrorHandler.ShowResult(response, "Contractor Payment Deleted", showSuccess);

        if (response.Succeeded && updateState)
        {
            var payroll = _payrollState.Value.SelectedPayroll;
            // Removal is keyed only by the item's PublicId on whichever payroll is currently
            // selected, and the call is skipped when none is selected.
            payroll?.RemoveContractorItem(contractorItemPId);
            _dispatcher.Dispatch(new UpdatePayrollAction(payroll));
        }

        return response;
    }
}
