/*
 * Drives the payroll implementation step of onboarding. On start it makes sure the logged-in user
 * is in the store. Starting onboarding hands the selected business's public id and the user's
 * title to JavaScript interop, with an overlay flag raised while it runs. Finishing records the
 * Completed step through the parent's callback, reloads the company and moves to the payroll home
 * page.
 */
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Store.Queries.Users;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;
using PRIVETEC.Shared.Client.Store.Store.Users.LoggedInUserCase;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.RazorLib.JsInterop;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.TabSteps;
using PRIVETEC.Shared.RazorLib.Utilities.Chips;
using PRIVETEC.Shared.RazorLib.Utilities.Onboard;
using PRIVETEC.Shared.Users;
using Fluxor;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll.Steps;

public partial class ImplementationStep : FluxorComponent
{
    #region INJECTS

    [Inject] public NavigationManager NavigationManager { get; set; } = null!;
    [Inject] public LoggedInUserQueries LoggedInUserQueries { get; set; } = null!;
    [Inject] public PRIVETEC.Shared.Client.Store.Queries.Payroll.Company.CompanyQueries CompanyQueries { get; set; } = null!;
    [Inject] public CompanyOnboardJsInterop CompanyOnboardJsInterop { get; set; } = null!;
    /// <summary>
    /// Fluxor states; the read-only properties below read each state's current Value on every
    /// access, so they always show the latest store contents.
    /// </summary>
    [Inject] public IState<BusinessState> BusinessState { get; set; } = null!;
    [Inject] public IState<CompanyState> CompanyState { get; set; } = null!;
    [Inject] public IState<LoggedInUserState> LoggedInUserState { get; set; } = null!;

    #endregion

    #region PARAMETERS

    /// <summary>
    /// Supplied by the parent step host; this component only ever calls it with
    /// CheckOnboardingStep.Completed.
    /// </summary>
    [Parameter, EditorRequired] public Func<CheckOnboardingStep, Task> UpdateCheckOnboardingStep { get; set; } = null!;
    [Parameter, EditorRequired] public Action ActivatePreviousTab { get; set; } = null!;
    [Parameter] public RenderFragment? ImplementationContent { get; set; }

    #endregion

    #region PROPERTIES

    /// <summary>
    /// Null until the user query has filled the store, which OnInitializedAsync requests when
    /// needed.
    /// </summary>
    private LoggedInUser? LoggedInUser => LoggedInUserState.Value.LoggedInUser;
    private BusinessModel? Business => BusinessState.Value.SelectedBusiness;
    private CheckCompany? Company => CompanyState.Value.Company;
    /// <summary>
    /// Set to true only for the length of the interop call in StartOnboard.
    /// </summary>
    private bool LoadOverlay { get; set; }

    #endregion

    #region LIFECYCLE METHODS

    protected override async Task OnInitializedAsync()
    {
        // Fetches the user only when the store has none, so revisiting the step doesn't query
        // again.
        if (LoggedInUserState.Value.LoggedInUser is null)
        {
            await LoggedInUserQueries.Get(false, true);
        }

        await base.OnInitializedAsync();
    }

    #endregion

    #region METHODS

    private async Task StartOnboard()
    {
        // Onboarding needs a selected business that already has a non-blank CheckCompanyId and a
        // logged-in user; otherwise it returns without showing the overlay.
        if (Business is null || 
            string.IsNullOrWhiteSpace(Business.CheckCompanyId) || 
            LoggedInUserState.Value.LoggedInUser is null)
        {
            return;
        }
        
        LoadOverlay = true;
        
        // The business's PublicId is sent, not its CheckCompanyId, and the third argument is
        // always null here.
        await CompanyOnboardJsInterop.SelfOnboardCompany(
            Business.PublicId,
            LoggedInUser?.Title,
            null
        );
        
        LoadOverlay = false;
    }

    private async Task CompleteOnboarding()
    {
        // The step is recorded as completed before navigating; if the update throws, navigation
        // never happens. The company is fetched again so that the payroll layout reads its
        // implementation status as it stands now, not as it was when onboarding began.
        await UpdateCheckOnboardingStep.Invoke(CheckOnboardingStep.Completed);
        await CompanyQueries.Get();
        NavigationManager.NavigateTo(PayrollRoutes.Home.Url);
    }

    #endregion
}
