/*
 * Loads chargebacks for the chargebacks report through IElavonBatchTransactionService and writes
 * them into ChargebacksReportState. The single GetAll awaits the service's Chargebacks call and
 * passes the response to the snackbar handler. It dispatches UpdateChargebacksAction only when the
 * call succeeded and updateState is true, and returns the response either way.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.ElavonBatch;
using Fluxor;
using PRIVETEC.Shared.Client.Store.Store.Merchant.ChargebacksReportCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.ChargebacksReportCase.Actions;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Merchant.Batch;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Store.Queries.Merchant.Chargeback;

public class ChargebacksReportQueries
{
    private readonly IState<ChargebacksReportState> _chargebacksReportState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IElavonBatchTransactionService _batchTransactionService;

    public ChargebacksReportQueries(IState<ChargebacksReportState> chargebacksReportState, 
        IDispatcher dispatcher, ISnackbarErrorHandler snackbarErrorHandler, IElavonBatchTransactionService batchTransactionService)
    {
        _chargebacksReportState = chargebacksReportState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _batchTransactionService = batchTransactionService;
    }

    public async Task<HttpResult<List<BatchTransactionModel>>> GetAll(TransactionsRequest? request = null, 
        bool showSuccess = false, bool updateState = true)
    {
        // Without an explicit request, the ChargebacksRequest stored in state is used. It is a
        // TransactionsRequest, the same request type the transactions report sends, but it goes to
        // Chargebacks rather than GetAll.
        request ??= _chargebacksReportState.Value.ChargebacksRequest;
        var response = await _batchTransactionService.Chargebacks(request);
        _snackbarErrorHandler.ShowResult(response, "Chargebacks Fetched", showSuccess);

        if (response.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdateChargebacksAction(response.Data));
        }

        return response;
    }
}
