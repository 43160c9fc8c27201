/*
 * Shows the selected business's pay schedules from Fluxor state during onboarding, with drawers
 * for adding a schedule or viewing one. The list is loaded by a query call at initialization, and
 * again after any render in which state still holds no list and no load is running.
 */
using Microsoft.AspNetCore.Components;

using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.RazorLib.Utilities.Onboard;
using PRIVETEC.Shared.RazorLib.PaySchedule.Drawers;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.PaySchedule;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Payroll.PaySchedule;
using PRIVETEC.Shared.RazorLib.Shared.TabSteps;
using PRIVETEC.Shared.Extensions; 

using Fluxor;
using Fluxor.Blazor.Web.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll.Steps;

public partial class PaySchedulesStep : FluxorComponent
{
    [Inject] public PayScheduleQueries PayScheduleQueries { get; set; } = null!;
    [Inject] public IState<BusinessState> BusinessState { get; set; } = null!;
    [Inject] public IState<PayScheduleState> PayScheduleState { get; set; } = null!;

    [Parameter, EditorRequired]
    public Func<CheckOnboardingStep, Task> UpdateCheckOnboardingStep { get; set; } = null!;
    
    [Parameter, EditorRequired] 
    public Action ActivatePreviousTab { get; set; } = null!;

    /// <summary>
    /// Not assigned in this code-behind, so they must be set before AddPaySchedule or
    /// ViewPaySchedule runs.
    /// </summary>
    private AddPayScheduleDrawer _addPayScheduleDrawer = null!;
    private ViewPayScheduleDrawer _viewPayScheduleDrawer = null!;
    
    /// <summary>
    /// True only while GetAll is awaited, so renders that happen during the load do not start a
    /// second one.
    /// </summary>
    private bool LoadingData { get; set; } = false;
    private BusinessModel Business => BusinessState.Value.SelectedBusiness!;
    /// <summary>
    /// A null list reads as empty so the page can render before data arrives. Null in state is also
    /// what triggers a reload after render.
    /// </summary>
    private List<PayScheduleDto> PaySchedules => PayScheduleState.Value.PaySchedules ?? new();

    protected override async Task OnInitializedAsync()
    {
        await LoadData();
        await base.OnInitializedAsync();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // This runs after every render, not only the first.
        if (PayScheduleState.Value.PaySchedules == null && !LoadingData)
        {
            await LoadData();
        }
        
        await base.OnAfterRenderAsync(firstRender);
    }

    private async Task LoadData()
    {
        LoadingData = true;

        await PayScheduleQueries.GetAll();

        LoadingData = false;
    }
    
    private void AddPaySchedule()
    {
        _addPayScheduleDrawer.OpenDrawer();
    }
    
    private void ViewPaySchedule(PayScheduleDto paySchedule)
    {
        _viewPayScheduleDrawer.OpenDrawer(paySchedule);
    }
}
