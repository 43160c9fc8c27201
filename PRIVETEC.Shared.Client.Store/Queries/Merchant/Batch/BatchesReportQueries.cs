/*
 * Loads batches for the batch report through IElavonBatchService and keeps BatchesReportState in
 * step with the results. Each method awaits the service and hands the response, with a fixed
 * message, to the snackbar handler. It dispatches an update action only when the call succeeded
 * and updateState is true. The raw response is returned to the caller in every case.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.ElavonBatch;
using Fluxor;
using PRIVETEC.Shared.Client.Store.Store.Merchant.BatchesReportCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.BatchesReportCase.Actions;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Merchant.Batch;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Store.Queries.Merchant.Batch;

public class BatchesReportQueries
{
    private readonly IState<BatchesReportState> _batchReportState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IElavonBatchService _batchBatchService;

    public BatchesReportQueries(IState<BatchesReportState> batchReportState, 
        IDispatcher dispatcher, ISnackbarErrorHandler snackbarErrorHandler, IElavonBatchService batchBatchService)
    {
        _batchReportState = batchReportState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _batchBatchService = batchBatchService;
    }

    /// <summary>
    /// Passing updateState as false lets a caller fetch one batch without replacing what the report
    /// store holds.
    /// </summary>
    public async Task<HttpResult<BatchModel>> Get(Guid? batchPId, bool showSuccess = false, 
        bool updateState = true)
    {
        var response = await _batchBatchService.Get(batchPId);
        _snackbarErrorHandler.ShowResult(response, "Batch Fetched", showSuccess);

        if (response.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdateBatchAction(response.Data));
        }

        return response;
    }

    public async Task<HttpResult<List<BatchModel>>> GetAll(BatchesRequest? request = null, 
        bool showSuccess = false, bool updateState = true)
    {
        // With no request given, the BatchesRequest already in state is reused, so the report can
        // be reloaded with its current criteria.
        request ??= _batchReportState.Value.BatchesRequest;
        var response = await _batchBatchService.GetAll(request);
        _snackbarErrorHandler.ShowResult(response, "Batches Fetched", showSuccess);

        if (response.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdateBatchesAction(response.Data));
        }

        return response;
    }
}
