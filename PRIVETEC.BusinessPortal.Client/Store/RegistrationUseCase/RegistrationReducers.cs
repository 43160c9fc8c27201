using PRIVETEC.BusinessPortal.Client.Store.RegistrationUseCase.Actions;
using Fluxor;

namespace PRIVETEC.BusinessPortal.Client.Store.RegistrationUseCase
{
    public class RegistrationReducers
    {
        /// <summary>
        /// Resets the registration state to its initial state when a <see cref="ResetRegisterAccountAction"/> is triggered.
        /// </summary>
        /// <param name="state">The current registration state.</param>
        /// <param name="action">The action indicating the reset of the registration state.</param>
        /// <returns>A new registration state with initial settings.</returns>
        [ReducerMethod]
        public static RegistrationState ResetRegisterAccountAction(RegistrationState state, ResetRegisterAccountAction action)
        {
            // Returns a fresh instance with an empty request and the LoginInfo step.
            return state.ResetState();
        }

        /// <summary>
        /// Updates the registration request with new values when an <see cref="UpdateRegistrationRequest"/> is triggered.
        /// </summary>
        /// <param name="state">The current registration state.</param>
        /// <param name="action">The action containing the updated registration request.</param>
        /// <returns>A new registration state with the updated registration request.</returns>
        [ReducerMethod]
        public static RegistrationState UpdateRegistrationRequest(RegistrationState state, UpdateRegistrationRequest action)
        {
            // Replaces only the request and keeps the current step. A null request becomes a new
            // empty one.
            return new RegistrationState(action.RegistrationRequest, state.RegistrationStep);
        }

        /// <summary>
        /// Updates the registration step within the state when an <see cref="UpdateRegistrationStepAction"/> is triggered.
        /// </summary>
        /// <param name="state">The current registration state.</param>
        /// <param name="action">The action containing the updated registration step.</param>
        /// <returns>A new registration state with the updated registration step.</returns>
        [ReducerMethod]
        public static RegistrationState UpdateRegistrationStepAction(RegistrationState state, UpdateRegistrationStepAction action)
        {
            // Replaces only the step and keeps the request that was already entered.
            return new RegistrationState(state.RegistrationRequest, action.RegistrationStep);
        }
    }
}
