// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models.Account;
using PRIVETEC.Shared.Models.General;

namespace PortalApi.Routes;

/// <summary>
/// Authentication/Authenticate and Authentication/Refresh, as 003's AuthenticationService calls them.
/// </summary>
public static class AuthenticationRoutes
{
    public const string WrongCredentials = "The email or password is incorrect";

    public static void Map(RouteGroupBuilder api)
    {
        api.MapPost("Authentication/Authenticate", (SignInRequest request, PortalStore store, TokenIssuer tokens) =>
        {
            lock (store.Gate)
            {
                var user = store.FindByEmail(request?.Email);
                if (user is null || !user.PasswordMatches(request!.Password))
                    return Answers.BadRequest(WrongCredentials);
                if (!store.Businesses.TryGetValue(user.Profile.BusinessPId ?? Guid.Empty, out var business))
                    return Answers.NotFound("The user's business");
                return Answers.Ok(SignIn(store, tokens, user, business));
            }
        });

        // The access token may have expired (that is why the client refreshes); its signature must be
        // ours and the refresh token must have been issued to the same user.
        api.MapPost("Authentication/Refresh", (RefreshRequest request, PortalStore store, TokenIssuer tokens) =>
        {
            lock (store.Gate)
            {
                var userId = tokens.ReadUserId(request?.AccessToken, allowExpired: true);
                if (userId is null
                    || request!.RefreshToken is null
                    || !store.RefreshTokens.TryGetValue(request.RefreshToken, out var owner)
                    || owner != userId
                    || !store.Users.TryGetValue(userId, out var user))
                    return Answers.Fail(System.Net.HttpStatusCode.Unauthorized, "The session has ended; please sign in again");
                return Answers.Ok(new RefreshAnswer(tokens.Issue(user.Profile)));
            }
        });
    }

    /// <summary>A new access token and refresh token for the user, in the body the client reads.</summary>
    public static SignInAnswer SignIn(PortalStore store, TokenIssuer tokens, UserAccount user, BusinessModel business)
    {
        var refreshToken = TokenIssuer.NewRefreshToken();
        store.RefreshTokens[refreshToken] = user.Profile.Id;
        return new SignInAnswer(business, user.Profile, tokens.Issue(user.Profile), refreshToken);
    }

    /// <summary>The one who registers a business holds every role there is.</summary>
    public static List<AuthRole> OwnerRoles() => Enum.GetValues<AuthRole>().ToList();
}
