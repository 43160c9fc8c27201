/*
 * Fluxor feature holding the session's access and refresh tokens, which are both null in the
 * initial state and when it is built without arguments.
 */
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Authentication.SessionCase;

public class SessionState(string? accessToken = null, string? refreshToken = null) : Feature<SessionState>
{
    public string? AccessToken { get; set; } = accessToken;
    public string? RefreshToken { get; set; } = refreshToken;

    public override string GetName() => "Auth Session State";

    protected override SessionState GetInitialState() => new(null, null);
}
