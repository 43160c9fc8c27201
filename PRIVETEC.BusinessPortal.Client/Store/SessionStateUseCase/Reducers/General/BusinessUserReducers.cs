using System.Collections.Generic;
using PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase.Actions.BusinessUser;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase.Reducers.General
{
    public class BusinessUserReducers
    {
        /// <summary>
        /// Updates the list of business users in the session state.
        /// </summary>
        /// <param name="state">The current session state.</param>
        /// <param name="action">The action containing the updated list of business users.</param>
        /// <returns>A new session state with updated business users.</returns>
        [ReducerMethod]
        public static SessionState UpdateBusinessUsers(SessionState state, UpdateBusinessUsers action)
        {
            // A null list from the action is stored as an empty list, so readers need not
            // null-check it.
            var stateModel = state.StateModel;
            stateModel.BusinessUsers = action.BusinessUsers ?? new List<PRIVETEC.Shared.Models.Account.BusinessUserModel>();
            return new SessionState(stateModel);
        }

        /// <summary>
        /// Selects a specific business user in the session state based on the action.
        /// </summary>
        /// <param name="state">The current session state.</param>
        /// <param name="action">The action containing the business user to be selected.</param>
        /// <returns>A new session state with the selected business user and any replacements if necessary.</returns>
        [ReducerMethod]
        public static SessionState SelectBusinessUser(SessionState state, SelectBusinessUser action)
        {
            var stateModel = state.StateModel;
            if (action.BusinessUser != null)
            {
                // Swaps in the entry with the same Id so the list and the selection hold the same
                // object. If the list is null it stays null.
                stateModel.BusinessUsers = stateModel.BusinessUsers?.Replace((x) => x.Id == action.BusinessUser.Id, action.BusinessUser);
            }
            // A null business user clears the selection and leaves the list untouched.
            stateModel.SelectedBusinessUser = action.BusinessUser;
            return new SessionState(stateModel);
        }
    }
}
