/*
 * Holds the registration request and the current step as a Fluxor feature that is also its own
 * state type. Reducers build a new instance through the constructor each time. GetInitialState
 * starts from an empty request at the LoginInfo step.
 */
using PRIVETEC.BusinessPortal.Shared.Registration;
using Fluxor;

namespace PRIVETEC.BusinessPortal.Client.Store.RegistrationUseCase
{
    public class RegistrationState : Feature<RegistrationState>
    {
        public RegistrationState(RegistrationRequest registrationRequest = null, RegistrationStep registrationStep = RegistrationStep.LoginInfo)
        {
            // A null request is swapped for a new empty one, so an instance built here never
            // starts with a null RegistrationRequest.
            RegistrationRequest = registrationRequest ?? new RegistrationRequest();
            RegistrationStep = registrationStep;
        }

        public RegistrationRequest RegistrationRequest { get; set; }
        public RegistrationStep RegistrationStep { get; set; }

        public override string GetName()
        {
            return "Business Registration State";
        }

        protected override RegistrationState GetInitialState()
        {
            return new RegistrationState(registrationRequest: null, registrationStep: RegistrationStep.LoginInfo);
        }

        /// <summary>
        /// Returns a fresh initial instance instead of clearing this one, so the current object
        /// keeps its values.
        /// </summary>
        public RegistrationState ResetState()
        {
            return GetInitialState();
        }
    }
}
