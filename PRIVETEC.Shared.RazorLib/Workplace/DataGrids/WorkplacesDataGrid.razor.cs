/*
 * Backs a grid of workplaces read from the Fluxor WorkplaceState store. On first initialization it
 * calls WorkplaceQueries only when the store holds no list, and that query writes its result back
 * to the store. Add and View open the drawer components held in fields, and FilterFunc matches
 * rows against the search text.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.RazorLib.Workplace.Drawers;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Workplace;
using PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Workplace.DataGrids;

public partial class WorkplacesDataGrid : FluxorComponent
{
    [Inject]
    public IState<WorkplaceState> WorkplaceState { get; set; }
    [Inject]
    public WorkplaceQueries WorkplaceQueries { get; set; }

    private bool LoadingData { get; set; }

    private AddWorkplaceDrawer _addWorkplaceWorkplaceDrawer;
    private ViewWorkplaceDrawer _viewWorkplaceWorkplaceDrawer;

    /// <summary>
    /// Falls back to an empty list, so the grid gets no null before the first load.
    /// </summary>
    private List<WorkplaceDto> Workplaces 
        => WorkplaceState.Value.Workplaces ?? new();

    protected override async Task OnInitializedAsync()
    {
        // Null means the store was never loaded; an empty list from an earlier load is kept and
        // not fetched again.
        if(WorkplaceState.Value.Workplaces == null)
        {
            await RefreshData();
        }

        await base.OnInitializedAsync();
    }

    private async Task RefreshData()
    {
        LoadingData = true;
        await WorkplaceQueries.GetAll(
            showSuccess: false, 
            updateState: true
        );
        LoadingData = false;
    }
    private async Task Add()
    {
        await _addWorkplaceWorkplaceDrawer.OpenDrawer();
    }
    private void View(WorkplaceDto workplace)
    {
        _viewWorkplaceWorkplaceDrawer.OpenDrawer(workplace);
    }

    private string _searchString = "";

    /// <summary>
    /// Blank search text keeps every row; otherwise a row stays when its name or full address
    /// contains the text, ignoring case.
    /// </summary>
    private bool FilterFunc(WorkplaceDto workplace)
    {
        if (string.IsNullOrWhiteSpace(_searchString))
            return true;
        if (workplace.Name.Contains(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        if (workplace.Address.FullAddress.Contains(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        return false;
    }
}
