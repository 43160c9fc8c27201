/*
 * Reducers for business user state. Each returns a new BusinessUserState built from a user list
 * and a selected user. Bulk update swaps in the whole list and keeps the selection. Select and
 * single update both write the given user into the list by matching Id.
 */
using PRIVETEC.Shared.Client.Store.Store.Users.BusinessUserCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Users.BusinessUserCase;

public static class BusinessUserReducers
{
    #region Reset
    [ReducerMethod]
    public static BusinessUserState ResetBusinessUserStateAction(BusinessUserState state, ResetBusinessUserStateAction action) => state.ResetState();
    #endregion

    #region Update
    [ReducerMethod]
    public static BusinessUserState UpdateBusinessUsersAction(BusinessUserState state, UpdateBusinessUsersAction action)
    {

        return new BusinessUserState(
            action.BusinessUsers, 
            state.SelectedBusinessUser);
    }

    /// <summary>
    /// The selected user also replaces the list entry with the same Id, so the list and the
    /// selection hold the same object.
    /// </summary>
    [ReducerMethod]
    public static BusinessUserState SelectBusinessUserAction(BusinessUserState state, SelectBusinessUserAction action) 
        => new BusinessUserState(
            state.BusinessUsers.Replace(x => x.Id == action.BusinessUser?.Id, action.BusinessUser),
            action.BusinessUser);

    /// <summary>
    /// The selection is swapped for the updated user only when their Ids match. Otherwise the
    /// previous selection is kept unchanged.
    /// </summary>
    [ReducerMethod]
    public static BusinessUserState UpdateBusinessUserAction(BusinessUserState state, UpdateBusinessUserAction action) 
        => new BusinessUserState(
            state.BusinessUsers.Replace(x => x.Id == action.BusinessUser.Id, action.BusinessUser),
            state.SelectedBusinessUser?.Id == action.BusinessUser.Id ? action.BusinessUser : state.SelectedBusinessUser);
    #endregion
}
