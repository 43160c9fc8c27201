/*
 * Fetches one batch or a filtered batch list through IElavonBatchService and, on success,
 * dispatches an update into the aggregate batch store. It runs the same steps as
 * ElavonBatchQueries, but it reads its default filter from AggregateElavonBatchState and
 * dispatches the aggregate actions, so the two stores stay separate.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.ElavonBatch;
using Fluxor;
using PRIVETEC.Shared.Client.Store.Store.Merchant.AggregateElavonBatchCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.AggregateElavonBatchCase.Actions;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Filters.Merchant;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Store.Queries.Merchant.Batch;

public class AggregateElavonBatchQueries
{
    private readonly IState<AggregateElavonBatchState> _elavonBatchState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IElavonBatchService _elavonBatchService;

    public AggregateElavonBatchQueries(IState<AggregateElavonBatchState> elavonBatchState, IDispatcher dispatcher,
        ISnackbarErrorHandler snackbarErrorHandler, IElavonBatchService elavonBatchService)
    {
        _elavonBatchState = elavonBatchState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _elavonBatchService = elavonBatchService;
    }

    /// <summary>
    /// Every response, success or failure, goes to the snackbar handler. By default a call does not
    /// ask the handler to show success but still updates the store. The response is returned either
    /// way so callers can inspect it.
    /// </summary>
    public async Task<HttpResult<BatchModel>> Get(Guid? batchPId, bool showSuccess = false, bool updateState = true)
    {
        var response = await _elavonBatchService.Get(batchPId);
        _snackbarErrorHandler.ShowResult(response, "Batch fetched", showSuccess);

        if (response.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdateAggregateElavonBatchAction(response.Data));
        }

        return response;
    }

    public async Task<HttpResult<List<BatchModel>>> GetAll(MultiBusinessBatchFilter? request = null, 
        bool showSuccess = false, bool updateState = true)
    {
        // A null request falls back to the filter currently held in state, so a call with no
        // arguments repeats that filter.
        request ??= _elavonBatchState.Value.BatchFilter;
        var response = await _elavonBatchService.GetAll(request);
        _snackbarErrorHandler.ShowResult(response, "Batches Fetched", showSuccess);

        if (response.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdateAggregateElavonBatchesAction(response.Data));
        }

        return response;
    }
}
