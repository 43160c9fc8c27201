/*
 * Backs a drawer for creating a payroll for the selected business. OpenDrawer opens the drawer by
 * building a new request from the selected business and the company's processing period, then
 * fetches pay schedules only if none are in state yet. Add submits that request and, on success,
 * navigates to the new payroll. The drawer counts as open exactly while a request exists.
 */
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.PaySchedule;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Payroll;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Payroll.Drawers;

public partial class AddPayrollDrawer : ComponentBase
{
    [Inject]
    public NavigationManager NavigationManager { get; set; }
    
    [Inject]
    public PayrollCommands PayrollCommands { get; set; }
    
    [Inject]
    public PayScheduleQueries PayScheduleQueries { get; set; }
    
    [Inject]
    public IState<BusinessState> BusinessState { get; set; }
    
    [Inject]
    public IState<CompanyState> CompanyState { get; set; }
    
    [Inject]
    public IState<PayScheduleState> PayScheduleState { get; set; }
    
    /// <summary>
    /// Null when no company is loaded, which lets AllowedProcessingPeriods offer every period.
    /// </summary>
    private CheckProcessingPeriod? DefaultProcessingPeriod => CompanyState.Value.Company?.ProcessingPeriod;

    private IEnumerable<CheckProcessingPeriod> AllowedProcessingPeriods
    {
        get
        {
            // A company on FourDay processing may only pick FourDay. Any other default, or
            // none, allows every period.
            if (DefaultProcessingPeriod.HasValue && DefaultProcessingPeriod.Value == CheckProcessingPeriod.FourDay)
                return [CheckProcessingPeriod.FourDay];
            
            return Enum.GetValues<CheckProcessingPeriod>();
        }
    }

    private AddPayrollRequest? AddPayrollRequest { get; set; }
    private bool LoadingData { get; set; }
    private bool LoadOverlay { get; set; }

    /// <summary>
    /// Setting true keeps whatever request exists and never creates one, so only OpenDrawer really
    /// opens the drawer; setting false discards the request.
    /// </summary>
    private bool IsOpen
    {
        get => AddPayrollRequest is not null;
        set => AddPayrollRequest = value ? AddPayrollRequest : null;
    }

    public async Task OpenDrawer()
    {
        // Requires a selected business with a public id, or the null-forgiving access throws.
        var businessPid = BusinessState.Value.SelectedBusiness!.PublicId!.Value;
        
        AddPayrollRequest = new AddPayrollRequest
        {
            BusinessPId = businessPid,
        };

        // Falls back to FourDay when no company is loaded.
        AddPayrollRequest.ProcessingPeriod = CompanyState.Value.Company?.ProcessingPeriod ?? CheckProcessingPeriod.FourDay;
        // Renders the drawer before the pay-schedule fetch so it appears while data loads.
        StateHasChanged();

        // Schedules already held in state are reused; only a null list triggers a fetch.
        if (PayScheduleState.Value.PaySchedules is null)
            await PayScheduleQueries.GetAll();
        
        LoadingData = false;
        StateHasChanged();
    }

    private async Task Add()
    {
        if (AddPayrollRequest is null)
            return;

        // The overlay covers the submission and is cleared after the await whether or not the add
        // succeeded.
        LoadOverlay = true;
        StateHasChanged();

        var result = await PayrollCommands.Add(AddPayrollRequest);
        // A failed add leaves the drawer open with the request intact, so the user can retry.
        if (result.Succeeded)
            NavigationManager.NavigateTo(PayrollRoutes.Payroll(result.Data!.CheckPayroll.Id, true).Url);

        LoadOverlay = false;
        StateHasChanged();
    }
    
    private async Task<HttpResult<List<PRIVETEC.Shared.Payroll.PaySchedule.PayScheduleDto>>> LoadPaySchedules()
    {
        return await PayScheduleQueries.GetAll();
    }

    private async Task<HttpResult<List<PRIVETEC.Shared.DTOs.Check.Company.CheckPayday>>> LoadPaydays(Guid paySchedulePId)
    {
        return await PayScheduleQueries.Paydays(paySchedulePId, false);
    }
}
