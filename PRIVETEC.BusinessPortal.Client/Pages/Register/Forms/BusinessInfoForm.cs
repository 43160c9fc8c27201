/*
 * Final registration step as a Blazor form: it submits the bound request through the registration
 * handler, shows an overlay while the call runs, goes to the home route on success, and can move
 * back a step with a Fluxor action.
 */
using PRIVETEC.BusinessPortal.Client.Shared.Components;
using PRIVETEC.BusinessPortal.Client.Store.RegistrationUseCase;
using PRIVETEC.BusinessPortal.Client.Store.RegistrationUseCase.Actions;
using PRIVETEC.BusinessPortal.Client.Utilities.Search;
using PRIVETEC.BusinessPortal.Shared.Registration;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.Client.Pages.Register.Forms;

public partial class BusinessInfoForm
{
    [Inject]
    public NavigationManager NavigationManager { get; set; }

    [Inject]
    public RegistrationHandler RegistrationHandler { get; set; }

    [Inject] 
    public IDispatcher Dispatcher { get; set; }

    [Parameter]
    [EditorRequired]
    public RegistrationRequest RegistrationRequest { get; set; }

    
    /// <summary>
    /// True only while Register awaits the handler.
    /// </summary>
    private bool LoadOverlay { get; set; }
    
    // Methods

    private async Task Register()
    {
        LoadOverlay = true;
        var operation = await RegistrationHandler.Register(RegistrationRequest);

        if (operation.Succeeded)
        {
            // On failure the user stays on this form.
            NavigationManager.NavigateTo(GeneralRoutes.Home.Url);
        }
        
        // Cleared whether or not registration succeeded.
        LoadOverlay = false;
        
    }

    public void PreviousStep()
    {
        // Moves back to the login info step.
        Dispatcher.Dispatch(new UpdateRegistrationStepAction(RegistrationStep.LoginInfo));
    }
    
    
}
