/*
 * Fluxor reducers for SessionState, each returning a new state object rather than changing the
 * current one. A reset clears both tokens, a full session update takes both tokens from the
 * action, and an access-token update changes only the access token.
 */
using PRIVETEC.Shared.Client.Store.Store.Authentication.SessionCase.Actions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Authentication.SessionCase;

public static class SessionReducers
{
    [ReducerMethod]
    public static SessionState ResetSessionStateAction
        (SessionState state, ResetSessionStateAction action) =>
        new(null, null);

    [ReducerMethod]
    public static SessionState UpdateSessionAction
        (SessionState state, UpdateSessionAction action) =>
        new(action.AccessToken, action.RefreshToken);
        
    /// <summary>
    /// Copies state.RefreshToken forward, so this update leaves the stored refresh token unchanged;
    /// a null AccessToken is stored as null.
    /// </summary>
    [ReducerMethod]
    public static SessionState UpdateAccessTokenAction
        (SessionState state, UpdateAccessTokenAction action) =>
        new(action.AccessToken, state.RefreshToken);
}
