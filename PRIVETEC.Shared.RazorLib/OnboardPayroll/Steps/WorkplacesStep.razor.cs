/*
 * Shows the workplaces held in the Fluxor workplace state during onboarding and opens drawers to
 * add a workplace or view one. Data is fetched through WorkplaceQueries when the component is
 * initialized. It is fetched again after any render in which the state's workplace list is still
 * null and no load is running. LoadingData is the flag that keeps these loads from overlapping.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Workplace;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.RazorLib.Utilities.Onboard;
using PRIVETEC.Shared.RazorLib.Workplace.Drawers;
using Fluxor;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll.Steps;

public partial class WorkplacesStep
{
    [Inject]
    public WorkplaceQueries WorkplaceQueries { get; set; }

    [Inject]
    public IState<BusinessState> BusinessState { get; set; }
    [Inject]
    public IState<CompanyState> CompanyState { get; set; }
    [Inject]
    public IState<WorkplaceState> WorkplaceState { get; set; }
    [Parameter, EditorRequired]
    public Func<CheckOnboardingStep, Task> UpdateCheckOnboardingStep { get; set; }
    [Parameter, EditorRequired]
    public Action ActivatePreviousTab { get; set; }

    private bool LoadingData { get; set; }
    private AddWorkplaceDrawer _addWorkplaceDrawer;
    private ViewWorkplaceDrawer _viewWorkplaceDrawer;
    private BusinessModel Business => BusinessState.Value.SelectedBusiness;
    /// <summary>
    /// A null list in state shows as empty here, but OnAfterRenderAsync reads the raw null to
    /// decide whether to load again.
    /// </summary>
    private List<WorkplaceDto> Workplaces => WorkplaceState.Value.Workplaces ?? [];

    protected override async Task OnInitializedAsync()
    {
        await LoadData();

        await base.OnInitializedAsync();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (WorkplaceState.Value.Workplaces == null &&
            !LoadingData)
        {
            await LoadData();
        }

        await base.OnAfterRenderAsync(firstRender);
    }

    private async Task LoadData()
    {
        // The flag is set before the await, so renders that happen during the query don't start a
        // second load.
        LoadingData = true;

        await WorkplaceQueries.GetAll(false, true);

        LoadingData = false;
    }

    private async Task AddWorkplace()
    {
        await _addWorkplaceDrawer.OpenDrawer();
    }

    private void ViewWorkplace(WorkplaceDto workplace)
    {
        _viewWorkplaceDrawer.OpenDrawer(workplace);
    }
}
