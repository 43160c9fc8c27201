/*
 * Lets the user edit a private copy of the batch filter held in Fluxor state, then apply it.
 * Opening the drawer copies the state's filter. Filter dispatches that copy into state, re-runs
 * the batch query and shows an overlay while it waits. Whether the drawer is open depends only on
 * whether a copy exists.
 */
using PRIVETEC.Shared.Client.Store.Queries.Business;
using PRIVETEC.Shared.Client.Store.Queries.Merchant.Batch;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.AggregateElavonBatchCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.AggregateElavonBatchCase.Actions;
using PRIVETEC.Shared.Filters.Merchant;
using PRIVETEC.Shared.RazorLib.Report.Forms.Merchant;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Report.Drawers.Merchant;

public partial class EditBatchFilterDrawer : FluxorComponent
{
    [Inject] public IDispatcher Dispatcher { get; set; }
    [Inject] public BusinessQueries BusinessQueries { get; set; }
    [Inject] public AggregateElavonBatchQueries AggregateElavonBatchQueries { get; set; }
    [Inject] public IState<BusinessState> BusinessState { get; set; }
    [Inject] public IState<AggregateElavonBatchState> AggregateElavonBatchState { get; set; }

    private MultiBusinessBatchFilter BatchFilter => AggregateElavonBatchState.Value.BatchFilter;
    /// <summary>
    /// Working copy, so edits change nothing in state until Filter applies them; null means the
    /// drawer is closed.
    /// </summary>
    private MultiBusinessBatchFilter BatchFilterCopy { get; set; }

    private bool LoadingData { get; set; }
    private bool LoadOverlay { get; set; }

    public bool IsOpen
    {
        get => BatchFilterCopy is not null; 
        // Setting true again takes a fresh copy from state and drops any unapplied edits.
        set => BatchFilterCopy = value ? BatchFilter.Copy() : null;
    }
    
    public void OpenDrawer()
    {
        IsOpen = true;
        StateHasChanged();
    }
    
    private async Task LoadBusinesses()
    {
        await BusinessQueries.GetAll();
    }

    private async Task Filter()
    {
        if (BatchFilterCopy is null)
            return;
        
        LoadOverlay = true;
        
        Dispatcher.Dispatch(new UpdateAggregateElavonBatchFilterAction(BatchFilterCopy));

        var response = await AggregateElavonBatchQueries.GetAll();
        
        // On failure the drawer stays open and the edited copy is kept for another try.
        if (response.Succeeded)
            IsOpen = false;

        LoadOverlay = false;
    }
}
