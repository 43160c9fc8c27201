/*
 * Fluxor reducers that build a fresh corporation-user state for each action instead of changing
 * the current one. The user list and the selected user are kept in step, so an update or delete
 * that hits the selected user's id also updates or clears the selection.
 */
using PRIVETEC.Shared.Client.Store.Store.Users.CorporationUserCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Users.CorporationUserCase;

public static class CorporationUserReducers
{
    [ReducerMethod]
    public static CorporationUserState ResetCorporationUserStateAction(CorporationUserState state, ResetCorporationUserStateAction action)
    {
        return state.ResetState();
    }

    [ReducerMethod]
    public static CorporationUserState UpdateCorporationUsersAction(CorporationUserState state, UpdateCorporationUsersAction action)
    {
        return new CorporationUserState(action.CorporationUsers, state.SelectedCorporationUser);
    }

    [ReducerMethod]
    public static CorporationUserState SelectCorporationUserAction(CorporationUserState state, SelectCorporationUserAction action)
    {
        return new CorporationUserState(state.CorporationUsers, action.CorporationUser);
    }

    [ReducerMethod]
    public static CorporationUserState UpdateCorporationUserAction(CorporationUserState state, UpdateCorporationUserAction action)
    {
        // Example: with user "a" selected, updating "a" replaces it in the list and as the
        // selection, while updating "b" leaves the selection as it was.
        return new CorporationUserState(state.CorporationUsers.Replace(x => x.Id == action.CorporationUser.Id, action.CorporationUser),
            state.SelectedCorporationUser != null && state.SelectedCorporationUser.Id == action.CorporationUser.Id ? action.CorporationUser : state.SelectedCorporationUser);
    }

    [ReducerMethod]
    public static CorporationUserState DeleteCorporationUserAction(CorporationUserState state, DeleteCorporationUserAction action)
    {
        // The selection is cleared only when its Id equals the deleted id, and a null selection
        // stays null.
        return new CorporationUserState(state.CorporationUsers.Delete(x => x.Id == action.CorporationUserId),
            (state.SelectedCorporationUser?.Id != action.CorporationUserId) ? state.SelectedCorporationUser : null);
    }
}
