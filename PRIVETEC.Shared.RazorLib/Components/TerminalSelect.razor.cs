/*
 * Component that loads the merchant terminals of the currently selected business and lets the user
 * search and pick one. On first initialization, LoadData queries IMerchantTerminalService with the
 * selected business's public id. It keeps the result locally for searching and seeds the shared
 * Fluxor terminal state if that has no list yet. SelectTerminal passes a changed choice to the
 * injected TSelector. It then fires the synchronous callback before awaiting the asynchronous one.
 */
using PRIVETEC.Shared.Client.Merchant.Merchants;
using PRIVETEC.Shared.Merchant.Merchants;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Search;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase;
using PRIVETEC.Shared.Client.Store.Selectors;

namespace PRIVETEC.Shared.RazorLib.Components;

public partial class TerminalSelect<TSelector> : FluxorComponent where TSelector : TerminalSelector
{
    [Inject]
    private IMerchantTerminalService MerchantTerminalService { get; set; } = null!;

    [Inject]
    private IState<MerchantTerminalState> MerchantTerminalState { get; set; } = null!;

    [Inject]
    private IState<BusinessState> BusinessState { get; set; } = null!;

    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;

    [Inject]
    private TSelector TerminalSelector { get; set; } = null!;

    [Parameter]
    public bool AutoFocus { get; set; } = false;

    [Parameter]
    public Margin? Margin { get; set; }

    /// <summary>
    /// This callback action, is triggers all the callbacks
    /// that are subscribed.
    /// </summary>
    [Parameter]
    public Action? TerminalSelectedCallback { get; set; }

    /// <summary>
    /// This callback action, is what the Actions wait for.
    /// </summary>
    [Parameter]
    public Func<Task>? TerminalSelectedCallbackAsync { get; set; }

    private List<MerchantTerminal>? Terminals { get; set; }

    private bool LoadingData { get; set; }

    /// <summary>
    /// Read from shared state on each access rather than cached, so it reflects the latest
    /// selection.
    /// </summary>
    private MerchantTerminal? Terminal => MerchantTerminalState.Value.SelectedMerchantTerminal;

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        // Skips the query when terminals are already loaded.
        if (Terminals is not null)
            return;

        await LoadData();
    }
	
	private async Task LoadData()
    {
        LoadingData = true;
        // Rendering before the await lets the LoadingData flag show while the query runs.
        StateHasChanged();

        var queryUserMerchantTerminalsRequest = new QueryMerchantTerminalsRequest
        {
            BusinessPId = BusinessState.Value.SelectedBusiness?.PublicId,
        };

        var response = await MerchantTerminalService.Query(queryUserMerchantTerminalsRequest);

        LoadingData = false;
        StateHasChanged();

        // On failure Terminals stays null and shared state is untouched, though the loading flag
        // is already cleared.
        if (!response.Succeeded)
            return;

        Terminals = response.Data;

        // Fills the shared list only when it is empty, so a list already stored there is not
        // overwritten.
        if (MerchantTerminalState.Value.MerchantTerminals is null)
            MerchantTerminalState.Value.MerchantTerminals = response.Data;
    }

    private async Task SelectTerminal(MerchantTerminal? terminal)
    {
        // Comparing PublicIds means re-picking the current terminal, or null when none is
        // selected, does nothing and raises no callbacks.
        if (MerchantTerminalState.Value.SelectedMerchantTerminal?.PublicId == terminal?.PublicId)
            return;

        TerminalSelector.Select(terminal);

        TerminalSelectedCallback?.Invoke();

        if (TerminalSelectedCallbackAsync is not null)
            await TerminalSelectedCallbackAsync.Invoke();
    }

    private async Task<IEnumerable<MerchantTerminal>> SearchTerminal(string searchString)
    {
        // Searches only the locally loaded list, not the service.
        return MerchantTerminalSearch.Search(Terminals, searchString);
    }
}
