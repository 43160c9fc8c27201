/*
 * Home page at the site root, for signed-in users only, which loads the data its payroll and
 * merchant sections need when it first initializes. LoadData fetches the selected business only if
 * the shared Fluxor state has none, then runs the payroll and merchant loaders in turn. Both
 * loaders use guards that read that business state, so the business step must come first.
 * LoadingData is true while this sequence runs.
 */
using PRIVETEC.BusinessPortal.Client.State;
using PRIVETEC.BusinessPortal.Client.Utils;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.Client.Store.Queries.Business;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Company;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System;
using System.Threading.Tasks;

namespace PRIVETEC.BusinessPortal.Client.Pages.Home;

[Layout(typeof(MainLayout))]
[Route("/")]
[Authorize]
public partial class _Home : SessionStateComponent
{
    [Inject] public CompanyQueries CompanyQueries { get; set; }
    [Inject] public PayrollQueries PayrollQueries { get; set; }
    [Inject] public IState<CompanyState> CompanyState { get; set; }
    [Inject] public IState<PayrollState> PayrollState { get; set; }
    [Inject] public BusinessQueries BusinessQueries { get; set; }
    [Inject] public IState<BusinessState> BusinessState { get; set; }
    [Inject] private BrandingConfig BrandingConfig { get; set; }
    [CascadingParameter] public AuthenticationState AuthState { get; set; }

    public bool LoadingData { get; set; }

    /// <summary>
    /// False while no business is selected, as when the business fetch fails.
    /// </summary>
    public bool ShowPayroll => BusinessState.Value.SelectedBusiness?.PayrollActivated == true
                               && BusinessState.Value.SelectedBusiness.CheckOnboardingStep != CheckOnboardingStep.NotStarted;

    /// <summary>
    /// True only when merchant features are activated and merchant onboarding is Completed; like
    /// ShowPayroll, it is false when no business is selected.
    /// </summary>
    public bool ShowMerchant => BusinessState.Value.SelectedBusiness?.MerchantActivated == true
                                && (BusinessState.Value.SelectedBusiness.MerchantOnboardingStatus == MerchantOnboardingStatus.Completed);

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        await this.LoadData();
    }

    public async Task LoadData()
    {
        this.LoadingData = true;
        // Because the state is kept in a store, a business loaded earlier is reused and not
        // fetched again.
        if (this.BusinessState.Value.SelectedBusiness is null)
            await this.BusinessQueries.Get();
        await this.LoadPayrollData();
        await this.LoadMerchantData();
        this.LoadingData = false;
    }

    public async Task LoadPayrollData()
    {
        // A blank or missing company id also skips loading, even when payroll is shown.
        if (!this.ShowPayroll || string.IsNullOrWhiteSpace(this.BusinessState.Value.SelectedBusiness?.CheckCompanyId))
            return;

        if (this.CompanyState.Value.Company is null)
            await this.CompanyQueries.Get();
        // A null list means not yet loaded. An empty list counts as loaded and is not fetched
        // again.
        if (this.AuthState.User.IsInAnyRole(AuthorizationMap.ManagePayroll) && this.PayrollState.Value.CheckPayrolls == null)
            await this.PayrollQueries.GetAll();
    }

    public async Task LoadMerchantData()
    {
        // Returns the same way whether or not merchant data is shown; no merchant data is fetched.
        if (!this.ShowMerchant)
            return;
    }
}
