/*
 * Fetches one batch by id every time parameters are set. It dispatches the result as the selected
 * batch, and Batch then reads it back from the report state rather than from the response.
 * LoadingData is true for the duration of the call.
 */
using PRIVETEC.Shared.Client.Store.Queries.Merchant.Batch;
using PRIVETEC.Shared.Client.Store.Store.Merchant.BatchesReportCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.BatchesReportCase.Actions;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch.Components;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch;

public partial class BatchesReportDetailsDisplay : ComponentBase
{
    [Parameter]
    [EditorRequired]
    public Guid? BatchPId { get; set; }

    public BatchModel? Batch => BatchesReportState.Value.SelectedBatch;
    private bool LoadingData { get; set; } = false;

    protected override async Task OnParametersSetAsync()
    {
        LoadingData = true;
        var response = await BatchesReportQueries.Get(BatchPId);
        // Going through the dispatcher instead of a local field means any component reading
        // SelectedBatch sees this batch.
        Dispatcher.Dispatch(new SelectBatchAction(response.Data));
        LoadingData = false;
    }

    [Inject]
    private BatchesReportQueries BatchesReportQueries { get; set; } = null!;

    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;

    [Inject]
    private IState<BatchesReportState> BatchesReportState { get; set; } = null!;
}
