/*
 * Wraps IElavonBatchService for the batch view held in ElavonBatchState. Get loads one batch by
 * public id and GetAll loads a list. Both report the response through the snackbar handler. On
 * success with updateState true, they dispatch UpdateElavonBatchAction or
 * UpdateElavonBatchesAction to the Fluxor store.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.ElavonBatch;
using Fluxor;
using PRIVETEC.Shared.Client.Store.Store.Merchant.ElavonBatchCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.ElavonBatchCase.Actions;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Filters.Merchant;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Store.Queries.Merchant.Batch;

public class ElavonBatchQueries
{
    private readonly IState<ElavonBatchState> _elavonBatchState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IElavonBatchService _elavonBatchService;

    public ElavonBatchQueries(IState<ElavonBatchState> elavonBatchState, IDispatcher dispatcher,
        ISnackbarErrorHandler snackbarErrorHandler, IElavonBatchService elavonBatchService)
    {
        _elavonBatchState = elavonBatchState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _elavonBatchService = elavonBatchService;
    }

    /// <summary>
    /// batchPId is nullable and is passed to the service unchanged, with no check here.
    /// </summary>
    public async Task<HttpResult<BatchModel>> Get(Guid? batchPId, bool showSuccess = false, bool updateState = true)
    {
        var response = await _elavonBatchService.Get(batchPId);
        _snackbarErrorHandler.ShowResult(response, "Batch fetched", showSuccess);

        // On a failed response no action is dispatched, so the store keeps its previous batch
        // rather than being cleared.
        if (response.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdateElavonBatchAction(response.Data));
        }

        return response;
    }

    public async Task<HttpResult<List<BatchModel>>> GetAll(MultiBusinessBatchFilter? request = null, 
        bool showSuccess = false, bool updateState = true)
    {
        // Falls back to the BatchFilter in state. With updateState false, the caller gets the list
        // back without it replacing the stored batches.
        request ??= _elavonBatchState.Value.BatchFilter;
        var response = await _elavonBatchService.GetAll(request);
        _snackbarErrorHandler.ShowResult(response, "Batches Fetched", showSuccess);

        if (response.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdateElavonBatchesAction(response.Data));
        }

        return response;
    }
}
