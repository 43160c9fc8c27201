/*
 * Shows earning codes from the Fluxor EarningCodeState, filters them by a search prefix, and opens
 * the add drawer. The codes are loaded through EarningCodeQueries only when the state holds no
 * list yet. EarningCodes reads the state each time it is used, so results appear once the store
 * updates.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.EarningCode;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EarningCodeCase;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.RazorLib.EarningCode.Drawers;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.EarningCode.DataGrids;

public partial class EarningCodesDataGrid : FluxorComponent
{
    #region Injects

    [Inject]
    public IState<EarningCodeState> EarningCodeState { get; set; } = null!;
    [Inject]
    public EarningCodeQueries EarningCodeQueries { get; set; } = null!;
    #endregion

    #region Variables

    private AddEarningCodeDrawer _addEarningCodeEarningCodeDrawer = null!;
    private string _searchString = "";
    private bool LoadingData { get; set; } = false;
    /// <summary>
    /// An empty list stands in before the first load, so the grid always has something to bind.
    /// </summary>
    private List<EarningCodeDto> EarningCodes => 
        EarningCodeState.Value.EarningCodes ?? [];
    #endregion

    #region Lifecycle Methods

    protected override async Task OnInitializedAsync()
    {
        // Null means the codes were never loaded. An empty list counts as loaded and skips the
        // query.
        if (EarningCodeState.Value.EarningCodes == null)
        {
            await RefreshData();
        }

        await base.OnInitializedAsync();
    }

    #endregion

    #region Methods

    private async Task RefreshData()
    {
        LoadingData = true;
        await EarningCodeQueries.GetAll();
        LoadingData = false;
    }

    private void Add()
    {
        _addEarningCodeEarningCodeDrawer.OpenDrawer();
    }

    private bool FilterFunc(EarningCodeDto earningCode)
    {
        // With search "reg", a code named "Regular" matches by a case-insensitive prefix, but
        // "Overtime Regular" does not.
        if (string.IsNullOrWhiteSpace(_searchString))
            return true;
        if (earningCode.Name.StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        // A row also matches when its type's Description starts with the search text.
        if (earningCode.Type.Description().StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        return false;
    }

    #endregion
}
