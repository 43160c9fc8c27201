/*
 * Runs the payroll onboarding wizard. On first load it seeds or fetches the company and
 * questionnaire data held in the Fluxor store and shows only a loading indicator while it does. It
 * then renders seven step panels inside a TabSteps strip, whose captured reference both the step
 * callbacks and ActivateStep use. Each panel reports progress through UpdateCheckOnboardingStep.
 * That method saves the business's onboarding step through BusinessCommands only when the step
 * moves forward, and then advances the tab. After each render, ActivateStep may jump the strip to
 * the panel that matches the stored step.
 */
using PRIVETEC.Shared.Business;
using PRIVETEC.Shared.Client.Store.Commands.Business;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Company;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Questionnaire;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollQuestionnaireCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollQuestionnaireCase.Actions;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.DTOs.Check;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models.General;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.Shared.RazorLib.OnboardPayroll.Steps;
using PRIVETEC.Shared.RazorLib.Shared.TabSteps;
using MudBlazor;
using LoadingDataComponent = PRIVETEC.Shared.RazorLib.Shared.Components.LoadingData;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll.Components;

public class OnboardOverview : ComponentBase
{
    /// <summary>
    /// Captured from the TabSteps reference in RenderTabSteps. It stays null until TabSteps has
    /// rendered, which cannot happen while LoadingData is true.
    /// </summary>
    private TabSteps? _tabSteps;

    #region // Properties

    [Inject]
    public BusinessCommands BusinessCommands { get; set; } = null!;
    [Inject]
    public CompanyQueries CompanyQueries { get; set; } = null!;
    [Inject]
    public PayrollQuestionnaireQueries PayrollQuestionnaireQueries { get; set; } = null!;
    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;

    [Inject]
    public IState<BusinessState> BusinessState { get; set; } = null!;
    [Inject]
    public IState<CompanyState> CompanyState { get; set; } = null!;
    [Inject]
    public IState<PayrollQuestionnaireState> PayrollQuestionnaireState { get; set; } = null!;

    [Parameter]
    public RenderFragment? ImplementationContent { get; set; }
    
    /// <summary>
    /// True only while UpdateCheckOnboardingStep waits for the step update request.
    /// </summary>
    private bool LoadOverlay { get; set; }
    /// <summary>
    /// While true, BuildRenderTree emits only the loading component, so TabSteps and its panels are
    /// not rendered.
    /// </summary>
    private bool LoadingData { get; set; }

    /// <summary>
    /// Read from the store on every access rather than cached, so each check below sees the store's
    /// current business.
    /// </summary>
    private BusinessModel Business => BusinessState.Value.SelectedBusiness;
    private CheckQuestionnaireModel Questionnaire => PayrollQuestionnaireState.Value.Questionnaire;

    #endregion

    protected override async Task OnInitializedAsync()
    {
        await LoadData();
        await base.OnInitializedAsync();
    }

    /// <summary>
    /// Runs after every render. The guard in ActivateStep decides whether a jump actually happens.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        ActivateStep(firstRender);
        base.OnAfterRender(firstRender);
    }

    private void ActivateStep(bool firstRender = false)
    {
        // Skips the jump when there is no strip or no panels yet. On later renders it also skips
        // when the user is already past the first tab, or when the business is only at
        // Questionnaire or earlier. Example: the step is Employees and the first tab is active, so
        // a later render jumps to panels[4].
        if (_tabSteps == null || _tabSteps.TabStepPanels?.Any() != true || 
            (_tabSteps.ActiveTab != null && !firstRender && _tabSteps.TabStepPanels.IndexOf(_tabSteps.ActiveTab) != 0) || 
            (Business.CheckOnboardingStep <= CheckOnboardingStep.Questionnaire && !firstRender))
            return;
        
        var panels = _tabSteps.TabStepPanels;
        // Indexes follow the panel order built in RenderPanels; the implementation panel (index 6)
        // serves the company onboarding and pricing agreement steps and a completed one still in
        // review. Unmapped steps such as NotStarted fall back to the first panel.
        _tabSteps.ActivateTab(Business.CheckOnboardingStep switch
        {
            CheckOnboardingStep.Questionnaire => panels[0],
            CheckOnboardingStep.CompanyInfo => panels[1],
            CheckOnboardingStep.Workplaces => panels[2],
            CheckOnboardingStep.PaySchedules => panels[3],
            CheckOnboardingStep.Employees => panels[4],
            CheckOnboardingStep.Contractors => panels[5],
            CheckOnboardingStep.CompanyOnboard or CheckOnboardingStep.PricingAgreement or CheckOnboardingStep.Completed => panels[6],
            _ => panels.FirstOrDefault()!
        });
        // Re-renders with the new panel. Because the active index is then no longer 0, the next
        // OnAfterRender returns at the guard.
        StateHasChanged();
    }

    /// <summary>
    /// Passed to every panel except the questionnaire. It does nothing while no strip is captured.
    /// </summary>
    private void ActivatePreviousTab() => _tabSteps?.ActivatePreviousTab();

    #region // Data

    /// <summary>
    /// Order matters here. The company draft is seeded first. The step is then moved off
    /// NotStarted. Next the questionnaire is fetched or seeded, and last the company is fetched if
    /// needed.
    /// </summary>
    private async Task LoadData()
    {
        // With no CheckCompanyId, a company draft built from the business goes into the store. The
        // same check later skips the company fetch.
        if (string.IsNullOrWhiteSpace(Business.CheckCompanyId))
            GenerateCompany();

        LoadingData = true;

        // A business still at NotStarted is moved to Questionnaire on its first visit. The step value
        // in Business is not read again here.
        if (Business.CheckOnboardingStep == CheckOnboardingStep.NotStarted)
            await BusinessCommands.UpdatePayrollStep(new(Business.PublicId, 
                CheckOnboardingStep.Questionnaire));

        var result = await PayrollQuestionnaireQueries.Get();
        
        // When no questionnaire comes back, a blank one for this business is put into the store
        // instead.
        if (result.Data == null)
            GenerateQuestionnaire();
        
        // Fetches only for a linked business whose company is not already in the store, so
        // revisits reuse the stored company.
        if (!string.IsNullOrWhiteSpace(Business.CheckCompanyId) && CompanyState.Value.Company == null)
            await CompanyQueries.Get();

        LoadingData = false;
    }
    /// <summary>
    /// Builds an empty questionnaire keyed by the business PublicId and dispatches it into the
    /// store.
    /// </summary>
    private void GenerateQuestionnaire()
    {
        var model = new CheckQuestionnaireModel(Business.PublicId);
        Dispatcher.Dispatch(new UpdatePayrollQuestionnaireAction(model));
    }
    /// <summary>
    /// Copies the legal name, DBA name and primary email, phone and address into a company draft.
    /// Missing primary entries leave those fields null. The country falls back to US when the
    /// address or its country is absent.
    /// </summary>
    private void GenerateCompany()
    {
        Dispatcher.Dispatch(new UpdateCompanyAction(new()
        {
            LegalName = Business.LegalName,
            TradeName = Business.DBAName,
            Email = Business.PrimaryEmail?.EmailAddress,
            Phone = Business.PrimaryPhone?.PhoneNumber.CleanPhoneNumber(),
            Address = new CheckAddress
            {
                Street1 = Business.PrimaryAddress?.Street1,
                Street2 = Business.PrimaryAddress?.Street2,
                City = Business.PrimaryAddress?.City,
                Zipcode = Business.PrimaryAddress?.Zipcode,
                State = Business.PrimaryAddress?.State,
                Country = (Country)(Business.PrimaryAddress?.Country ?? Country.US)
            }
        }));
    }

    /// <summary>
    /// Compares steps by enum order. Example: the business is at Employees and a panel reports
    /// CompanyInfo, so the tab simply advances with no request. At CompanyInfo, a report of
    /// Workplaces sends the update, and the tab advances only if it succeeds.
    /// </summary>
    private async Task UpdateCheckOnboardingStep(CheckOnboardingStep step)
    {
        if (Business.CheckOnboardingStep >= step)
        {
            _tabSteps?.ActivateNextTab();
            return;
        }

        LoadOverlay = true;

        var model = new UpdatePayrollStepRequest(Business.PublicId, step);
        var result = await BusinessCommands.UpdatePayrollStep(model);

        if (result.Succeeded)
        {
            _tabSteps?.ActivateNextTab();
        }
        
        LoadOverlay = false;
    }

    #endregion

    #region // Rendering

    /// <summary>
    /// Nests div, MudContainer, MudPaper and TabSteps through separate fragment methods. Each
    /// method numbers its own sequences from 0.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (LoadingData)
        {
            builder.OpenComponent<LoadingDataComponent>(0);
            builder.AddComponentParameter(1, "Size", Size.Large);
            builder.CloseComponent();
            return;
        }

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "d-flex mh-100");
        builder.OpenComponent<MudContainer>(4);
        builder.AddComponentParameter(5, "Class", "flex-grow-1");
        builder.AddComponentParameter(6, "MaxWidth", MaxWidth.Large);
        builder.AddComponentParameter(7, "ChildContent", new RenderFragment(RenderPaper));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderPaper(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "w-100 h-100");
        builder.AddComponentParameter(2, "Elevation", 8);
        builder.AddComponentParameter(3, "ChildContent", new RenderFragment(RenderTabSteps));
        builder.CloseComponent();
    }

    private void RenderTabSteps(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TabSteps>(0);
        builder.AddComponentParameter(1, "HeaderContent", (RenderFragment)(header =>
            header.AddContent(0, "Complete the steps below to finish payroll onboarding.")));
        builder.AddComponentParameter(2, "PanelsContent", new RenderFragment(RenderPanels));
        // Gives ActivateStep and the step callbacks access to the tab strip.
        builder.AddComponentReferenceCapture(3, component => _tabSteps = (TabSteps)component);
        builder.CloseComponent();
    }

    /// <summary>
    /// The order here sets each panel's index, which ActivateStep relies on. The questionnaire is
    /// index 0 and gets no back callback. Sequences step by 10 so that OpenStep's +1 and +2 never
    /// collide, and the implementation panel adds 63 after 61 and 62.
    /// </summary>
    private void RenderPanels(RenderTreeBuilder builder)
    {
        builder.OpenComponent<QuestionnaireStep>(0);
        builder.AddComponentParameter(1, "UpdateCheckOnboardingStep", new Func<CheckOnboardingStep, Task>(UpdateCheckOnboardingStep));
        builder.CloseComponent();

        OpenStep<CompanyStep>(builder, 10);
        builder.CloseComponent();

        OpenStep<WorkplacesStep>(builder, 20);
        builder.CloseComponent();

        OpenStep<PaySchedulesStep>(builder, 30);
        builder.CloseComponent();

        OpenStep<EmployeesStep>(builder, 40);
        builder.CloseComponent();

        OpenStep<ContractorsStep>(builder, 50);
        builder.CloseComponent();

        OpenStep<ImplementationStep>(builder, 60);
        builder.AddComponentParameter(63, "ImplementationContent", ImplementationContent);
        builder.CloseComponent();
    }

    /// <summary>
    /// Leaves the component open so the caller can add more parameters. Each caller must close it.
    /// </summary>
    private void OpenStep<TStep>(RenderTreeBuilder builder, int sequence) where TStep : IComponent
    {
        builder.OpenComponent<TStep>(sequence);
        builder.AddComponentParameter(sequence + 1, "UpdateCheckOnboardingStep", new Func<CheckOnboardingStep, Task>(UpdateCheckOnboardingStep));
        builder.AddComponentParameter(sequence + 2, "ActivatePreviousTab", new Action(ActivatePreviousTab));
    }

    #endregion
}
