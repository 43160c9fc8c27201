/*
 * Loads one batch by its id whenever the component's parameters are set and publishes it to the
 * Fluxor store as the selected aggregate Elavon batch. It clears that selection when the component
 * is disposed. LoadingBatch is true while the request runs.
 */
using PRIVETEC.Shared.Client.Store.Queries.Merchant.Batch;
using PRIVETEC.Shared.Client.Store.Store.Merchant.AggregateElavonBatchCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.AggregateElavonBatchCase.Actions;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Models;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Report.Reports.Merchant;

public partial class ElavonBatchSummaryDisplay : FluxorComponent, IDisposable
{
    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;
    
    [Inject]
    public AggregateElavonBatchQueries AggregateElavonBatchQueries { get; set; } = null!;
    
    [Inject]
    public IState<AggregateElavonBatchState> AggregateElavonBatchState { get; set; } = null!;
    
    [Parameter, EditorRequired]
    public Guid? BatchPId { get; set; }
    
    public bool LoadingBatch { get; set; }
    
    /// <summary>
    /// Runs on the first render and on every parameter change, so a new BatchPId fetches its batch
    /// again.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        await GetBatch();
        await base.OnParametersSetAsync();
    }

    /// <summary>
    /// Returns early while BatchPId is null, which leaves any earlier selection in the store.
    /// Otherwise it dispatches whatever data the query returned.
    /// </summary>
    public async Task GetBatch()
    {
        if (BatchPId is null)
        {
            return;
        }
        
        LoadingBatch = true;
        
        HttpResult<BatchModel> httpResult = await AggregateElavonBatchQueries.Get(BatchPId, false, true);
        
        Dispatcher.Dispatch(new SelectAggregateElavonBatchAction(httpResult.Data));
        
        LoadingBatch = false;
    }

    void IDisposable.Dispose()
    {
        base.Dispose();
        // Dispatching null clears the selection, so the shared store stops holding this
        // component's batch once it is gone.
        Dispatcher.Dispatch(new SelectAggregateElavonBatchAction(null));
    }
}
