/*
 * Backs a registration page's account step: it takes the shared registration request from its
 * parent and, when NextStep runs, dispatches a Fluxor action that sets the registration step to
 * BusinessInfo.
 */
using PRIVETEC.BusinessPortal.Client.Store.RegistrationUseCase.Actions;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.Client.Pages.Register.Forms
{
    public partial class AccountInfo
    {
        [Inject] public IDispatcher Dispatcher { get; set; } = default!;

        [Parameter, EditorRequired] public PRIVETEC.BusinessPortal.Shared.Registration.RegistrationRequest RegistrationRequest { get; set; } = default!;
        public void NextStep()
        {
            Dispatcher.Dispatch(new UpdateRegistrationStepAction(Store.RegistrationUseCase.RegistrationStep.BusinessInfo));
        }
    }
}
