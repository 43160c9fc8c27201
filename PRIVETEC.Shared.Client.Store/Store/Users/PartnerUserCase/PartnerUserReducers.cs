/*
 * Pure reducers for the partner-user feature. Each takes the current PartnerUserState and one
 * action and returns a new state object, keeping the user list and the selected user consistent
 * with each other.
 */
using PRIVETEC.Shared.Client.Store.Store.Users.PartnerUserCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Users.PartnerUserCase;

public static class PartnerUserReducers
{
    [ReducerMethod]
    public static PartnerUserState ResetPartnerUserStateAction(PartnerUserState state, ResetPartnerUserStateAction action)
    {
        return state.ResetState();
    }
    
    [ReducerMethod]
    public static PartnerUserState UpdatePartnerUsersAction(PartnerUserState state, UpdatePartnerUsersAction action)
    {
        // The current selection is carried over unchanged, even if the new list no longer contains
        // a user with that id.
        return new PartnerUserState(action.PartnerUsers, state.SelectedPartnerUser);
    }
    
    [ReducerMethod]
    public static PartnerUserState SelectPartnerUserAction(PartnerUserState state, SelectPartnerUserAction action)
    {
        return new PartnerUserState(state.PartnerUsers, action.PartnerUser);
    }

    [ReducerMethod]
    public static PartnerUserState UpdatePartnerUserAction(PartnerUserState state, UpdatePartnerUserAction action)
    {
        // The selection is swapped for the incoming object only when the ids match, so a selected
        // user edited elsewhere shows its new values. For example, if the selected id is 7 and the
        // updated user's id is 7, the new object becomes the selection.
        return new PartnerUserState(state.PartnerUsers.Replace(x => x.Id == action.PartnerUser.Id, action.PartnerUser), state.SelectedPartnerUser?.Id == action.PartnerUser.Id ? action.PartnerUser : state.SelectedPartnerUser);
    }
    
    [ReducerMethod]
    public static PartnerUserState DeletePartnerUserAction(PartnerUserState state, DeletePartnerUserAction action)
    {
        // Deleting the selected user also sets the selection to null, so it never points at a
        // removed entry. Deleting any other id leaves the selection as it was.
        return new PartnerUserState(state.PartnerUsers.Delete(x => x.Id == action.PartnerUserId), 
            state.SelectedPartnerUser?.Id == action.PartnerUserId ? null : state.SelectedPartnerUser);
    }
}
