/*
 * Lets the user edit a copy of the batches request in a drawer. Search pushes that copy to the
 * store and reloads the batch list. OpenDrawer must run first: the copy both holds the edits and
 * marks the drawer as open. Search shows an overlay while reloading.
 */
using PRIVETEC.Shared.Client.Store.Queries.Merchant.Batch;
using PRIVETEC.Shared.Client.Store.Store.Merchant.BatchesReportCase.Actions;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Merchant.Batch;
using PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Fluxor;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch;

public partial class EditBatchesRequestDrawer : ComponentBase
{
    [Inject]
    private BatchesReportQueries BatchesReportQueries { get; set; } = null!;

    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;

    private BatchesRequest? BatchesRequestCopy { get; set; }
    private bool LoadOverlay { get; set; } = false;
    /// <summary>
    /// Derived from the copy: setting false drops it, so closing the drawer discards unsearched
    /// edits, while setting true keeps it.
    /// </summary>
    private bool IsOpen
    {
        get => BatchesRequestCopy is not null;
        set => BatchesRequestCopy = value ? BatchesRequestCopy : null;
    }

    public void OpenDrawer(BatchesRequest request)
    {
        BatchesRequestCopy = request.Copy();
        StateHasChanged();
    }

    private async Task Search()
    {
        if (BatchesRequestCopy is null)
        {
            return;
        }

        LoadOverlay = true;
        StateHasChanged();

        Dispatcher.Dispatch(new UpdateBatchesRequestAction(BatchesRequestCopy));

        var response = await BatchesReportQueries.GetAll();

        LoadOverlay = false;
        StateHasChanged();

        // On failure the drawer stays open with the edited copy, so the user can try again.
        if (!response.Succeeded)
        {
            return;
        }

        IsOpen = false;
    }
}
