/*
 * Home card that starts payroll onboarding for the business selected in the Fluxor BusinessState.
 * On initialization it queries the business only when none is selected yet. Starting does nothing
 * while no business is selected. Otherwise it either navigates straight to payroll, or first sends
 * a step update to Questionnaire and then navigates.
 */
using PRIVETEC.BusinessPortal.Client.State;
using PRIVETEC.Shared.Business;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Store.Commands.Business;
using PRIVETEC.Shared.Client.Store.Queries.Business;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Enums;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.Client.Pages.Home.Components.Cards
{
  public partial class StartPayrollCard : SessionStateComponent
  {
    [Inject] public NavigationManager NavigationManager { get; set; }
    [Inject] public BusinessCommands BusinessCommands { get; set; }
    [Inject] public BusinessQueries BusinessQueries { get; set; }
    [Inject] public IState<BusinessState> BusinessState { get; set; }

    public bool LoadOverlay { get; set; }

    protected override async Task OnInitializedAsync()
    {
      await base.OnInitializedAsync();

      await LoadData();
    }

    public async Task LoadData()
    {
      if (BusinessState.Value.SelectedBusiness is null)
        await BusinessQueries.Get();
    }

    public async Task StartOnboarding()
    {
      if (BusinessState.Value.SelectedBusiness is null)
        return;

      // Any step other than the enum's zero value means no update is sent. The user is sent to the
      // payroll home directly.
      if(BusinessState.Value.SelectedBusiness.CheckOnboardingStep != 0)
      {
        NavigateToPayroll();
        return;
      }

      // The overlay is shown only while the step update is awaited. It is cleared before
      // navigating.
      LoadOverlay = true;

      var request = new UpdatePayrollStepRequest(BusinessState.Value.SelectedBusiness?.PublicId, CheckOnboardingStep.Questionnaire);
      await BusinessCommands.UpdatePayrollStep(request);

      LoadOverlay = false;

      NavigateToPayroll();
    }

    public void NavigateToPayroll()
      => NavigationManager.NavigateTo(PayrollRoutes.Home.Url);
  }
}
