/*
 * Supplies Blazor's authentication state from the JWT access token kept in session storage. With
 * no stored token it returns one shared anonymous state. Otherwise it also sets the HttpClient
 * bearer header and builds a principal from the token's claims. DoesTokenRequireRefresh reads the
 * exp claim through that same path, and the two Notify methods push login or logout changes to
 * subscribers.
 */
using Microsoft.AspNetCore.Components.Authorization;
using System.Net.Http.Headers;
using System.Security.Claims;
using PRIVETEC.Shared.Client.Jwt;
using PRIVETEC.Shared.RazorLib.JsInterop;

namespace PRIVETEC.BusinessPortal.Shared.Authentication;

public class CustomAuthenticationStateProvider : AuthenticationStateProvider
{
    private readonly SessionStorageInterop _sessionStorageInterop;
    private readonly HttpClient _httpClient;
    private readonly AuthenticationState _anonymous;

    public CustomAuthenticationStateProvider(SessionStorageInterop sessionStorageInterop, HttpClient httpClient)
    {
        _sessionStorageInterop = sessionStorageInterop;
        _httpClient = httpClient;

        // An identity with no authentication type is unauthenticated, so this single instance
        // serves as the signed-out state everywhere.
        _anonymous = new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity()));
    }

    public override async Task<AuthenticationState> GetAuthenticationStateAsync()
    {
        var accessToken = await _sessionStorageInterop.GetAccessToken();

        // Null, empty and whitespace tokens all count as signed out.
        if (string.IsNullOrWhiteSpace(accessToken))
        {
            return _anonymous;
        }

        _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

        // Passing an authentication type makes ClaimsIdentity report IsAuthenticated as true.
        return new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity(JwtParser.ParseClaimsFromJwt(accessToken), "jwtAuthType")));
    }

    public async Task<(bool setToExpireSoon, bool tokenExpired)> DoesTokenRequireRefresh()
    {
        bool doesAccessTokenExists = !string.IsNullOrWhiteSpace(await _sessionStorageInterop.GetAccessToken());
        if (!doesAccessTokenExists) return (false, false);

        var authenticatedUser = (await GetAuthenticationStateAsync()).User;

        var time = authenticatedUser.FindFirst(c => c.Type.Equals("exp"))?.Value;
        // With no exp claim, Convert.ToInt64 of null gives 0, so the expiry is the Unix epoch and
        // the token counts as expired.
        var tokenExpTime = DateTimeOffset.FromUnixTimeSeconds(Convert.ToInt64(time)).ToUniversalTime();

        const int setTokenToExpireSoonBufferSeconds = 45;
        DateTimeOffset timeNow = DateTimeOffset.UtcNow;
        var timeDiff = tokenExpTime - timeNow;

        // Example: exp 30 seconds ahead gives setToExpireSoon true and tokenExpired false. At 60
        // seconds ahead both are false, and once exp has passed both are true.
        bool setToExpireSoon = timeDiff.TotalSeconds <= setTokenToExpireSoonBufferSeconds;
        bool tokenExpired = timeDiff.TotalSeconds <= 0;

        return (setToExpireSoon, tokenExpired);
    }


    public void NotifyUserAuthentication(string token)
    {
        var authenticatedUser = new ClaimsPrincipal(new ClaimsIdentity(JwtParser.ParseClaimsFromJwt(token), "jwtAuthType"));
        var authState = Task.FromResult(new AuthenticationState(authenticatedUser));
        NotifyAuthenticationStateChanged(authState);
    }

    public void NotifyUserLogout()
    {
        var authState = Task.FromResult(_anonymous);
        NotifyAuthenticationStateChanged(authState);
    }
}
