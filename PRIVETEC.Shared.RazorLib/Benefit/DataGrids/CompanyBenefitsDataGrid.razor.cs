/*
 * Shows company benefits from the Fluxor CompanyBenefitState in a grid, loads them through
 * CompanyBenefitQueries only when the state holds none yet, and opens add or view drawers for
 * them. FilterFunc narrows the rows by the current search text.
 */
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.Extensions;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyBenefitCase;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Benefit;
using PRIVETEC.Shared.RazorLib.Benefit.Drawers;

namespace PRIVETEC.Shared.RazorLib.Benefit.DataGrids;

public partial class CompanyBenefitsDataGrid : FluxorComponent
{
    #region Dependencies > 

    [Inject]
    public IState<CompanyBenefitState> CompanyBenefitState { get; set; } = null!;

    [Inject]
    public CompanyBenefitQueries CompanyBenefitQueries { get; set; } = null!;

    [Parameter]
    public bool ShowSimpleView { get; set; } = false;

    #endregion

    #region Computed Properties >

    /// <summary>
    /// A null list in state reads as an empty list, so the grid never receives null.
    /// </summary>
    private List<CheckCompanyBenefit> Benefits => CompanyBenefitState.Value.CompanyBenefits 
        ?? new List<CheckCompanyBenefit>();

    private bool LoadingData { get; set; }

    #endregion

    #region Lifecycle Methods >

    protected override async Task OnInitializedAsync()
    {
        // Benefits already in state are reused, so returning to the grid does not fetch them
        // again.
        if (CompanyBenefitState.Value.CompanyBenefits is null)
        {
            await RefreshData();
        }

        await base.OnInitializedAsync();
    }

    #endregion

    #region Event Handlers >

    private AddCompanyBenefitDrawer? _addCompanyBenefitDrawer;

    private ViewCompanyBenefitDrawer? _viewCompanyBenefitDrawer;

    private async Task RefreshData()
    {
        // LoadingData stays true for the whole await of GetAll.
        LoadingData = true;
        await CompanyBenefitQueries.GetAll(false, true);
        LoadingData = false;
    }

    private void Add()
    {
        _addCompanyBenefitDrawer!.OpenDrawer();
    }

    private void View(CheckCompanyBenefit benefit)
    {
        _viewCompanyBenefitDrawer!.OpenDrawer(benefit);
    }

    private string _searchString = "";

    private bool FilterFunc(CheckCompanyBenefit benefit)
    {
        // A blank or whitespace-only search keeps every row.
        if (string.IsNullOrWhiteSpace(_searchString))
            return true;
        // Description matches anywhere in the text, ignoring case, but Id only matches by prefix,
        // so "ab" matches Id "AB12" but not "XAB1".
        if (benefit.Description.Contains(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        if (benefit.Id.StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        return false;
    }

    #endregion
}
