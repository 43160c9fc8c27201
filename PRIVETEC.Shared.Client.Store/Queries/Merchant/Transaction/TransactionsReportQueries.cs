/*
 * Loads transactions for the transactions report through the GetAll method of
 * IElavonBatchTransactionService and writes them into TransactionsReportState. It shares its
 * service and request type with ChargebacksReportQueries; only the service method, the state it
 * reads and the action it dispatches differ.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.ElavonBatch;
using Fluxor;
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionsReportCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionsReportCase.Actions;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Merchant.Batch;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Store.Queries.Merchant.Transaction;

public class TransactionsReportQueries
{
    private readonly IState<TransactionsReportState> _transactionReportState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IElavonBatchTransactionService _batchTransactionService;

    public TransactionsReportQueries(IState<TransactionsReportState> transactionReportState, 
        IDispatcher dispatcher, ISnackbarErrorHandler snackbarErrorHandler, IElavonBatchTransactionService batchTransactionService)
    {
        _transactionReportState = transactionReportState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _batchTransactionService = batchTransactionService;
    }

    public async Task<HttpResult<List<BatchTransactionModel>>> GetAll(TransactionsRequest? request = null, 
        bool showSuccess = false, bool updateState = true)
    {
        // A null request falls back to the TransactionsRequest in state, so a call with no
        // arguments reloads with the criteria the store currently holds.
        request ??= _transactionReportState.Value.TransactionsRequest;
        var response = await _batchTransactionService.GetAll(request);
        _snackbarErrorHandler.ShowResult(response, "Transactions Fetched", showSuccess);

        // Both conditions must hold: a failed call never touches state, and updateState false
        // returns the data without dispatching.
        if (response.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdateTransactionsAction(response.Data));
        }

        return response;
    }
}
