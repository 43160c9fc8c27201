using Fluxor;
using PRIVETEC.Shared.Models.Account;
using PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase.Actions;
using PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase.Actions.PricingActions;

namespace PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase.Reducers
{
    public class SesstionStateReducers
    {
          /// <summary>
        /// Resets the session state to its initial state when a <see cref="ResetSessionStateAction"/> is triggered.
        /// </summary>
        /// <param name="state">The current session state.</param>
        /// <param name="action">The action indicating the reset of the session state.</param>
        /// <returns>A new session state with initial settings.</returns>
        [ReducerMethod]
        public static SessionState ResetSessionStateAction(SessionState state, ResetSessionStateAction action)
        {
            // Drops the old model entirely. Any data held in it is not carried over.
            return SessionState.GetInitialState();
        }

        /// <summary>
        /// Updates the user within the session state when an <see cref="UpdateUserAction"/> is triggered.
        /// </summary>
        /// <param name="state">The current session state.</param>
        /// <param name="action">The action containing the updated user information.</param>
        /// <returns>A new session state with the updated user.</returns>
        [ReducerMethod]
        public static SessionState UpdateUserAction(SessionState state, UpdateUserAction action)
        {
            // The same model instance is changed and rewrapped, so the previous SessionState sees
            // the new user too.
            var stateModel = state.StateModel;
            stateModel.User = action.User;
            return new SessionState(stateModel);
        }

    }
}
