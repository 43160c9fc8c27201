/*
 * Blazor component that lists a contractor's workplaces in a grid, with a text filter and a drawer
 * for viewing one workplace. On first initialisation it awaits ContractorQueries.Get only when the
 * contractor came without workplaces. LoadingData is set around that call.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Contractor.DataGrids;

public partial class ContractorWorkplacesDataGrid : ComponentBase
{
    [Inject]
    public ContractorQueries ContractorQueries { get; set; } = null!;

    [Parameter, EditorRequired]
    public ContractorDto Contractor { get; set; } = null!;
    
    private bool LoadingData { get; set; }

    /// <summary>
    /// A null list gives an empty list on each read, so the grid shows no rows instead of failing.
    /// </summary>
    private List<WorkplaceDto> Workplaces => Contractor!.Workplaces ?? [];

    protected override async Task OnInitializedAsync()
    {
        if (Contractor.Workplaces is null)
            await RefreshData();
        
        await base.OnInitializedAsync();
    }

    private async Task RefreshData()
    {
        LoadingData = true;
        
        await ContractorQueries.Get(Contractor.PublicId);

        LoadingData = false;
    }
    
    private Workplace.Drawers.ViewWorkplaceDrawer _viewContractorWorkplaceDrawer;

    private void View(WorkplaceDto workplace)
    {
        _viewContractorWorkplaceDrawer.OpenDrawer(workplace);
    }

    #region Search Functionality
    
    private string _searchString = "";
    
    /// <summary>
    /// A blank search keeps every row. Otherwise a row matches on its name anywhere or on the start
    /// of its PublicId text, ignoring case, so "ab" keeps "Cabin" and an id starting "AB12".
    /// </summary>
    private bool FilterFunc(WorkplaceDto workplace)
    {
        if (string.IsNullOrWhiteSpace(_searchString))
            return true;
        
        if (workplace.Name.Contains(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        
        if (workplace.PublicId.ToString().StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        
        return false;
    }
    
    #endregion
}
