/*
 * Hooks into the Toolbelt HTTP client interceptor to check the access token's expiry before each
 * outgoing request and refresh it when needed. RegisterEvent starts this and DisposeEvent stops
 * it; registering twice adds the handler twice. The authenticate, refresh and registration routes
 * are skipped, which keeps the refresh call itself from triggering another refresh. A failed
 * refresh sends the user to the login page.
 */
using PRIVETEC.Shared.Client.Middleware;
using PRIVETEC.Shared.RazorLib.JsInterop;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using System.Net.Http.Headers;
using Toolbelt.Blazor;
using PRIVETEC.BusinessPortal.Shared.Authentication;
using PRIVETEC.Shared.Client.Navigation;

namespace PRIVETEC.BusinessPortal.Shared.Middleware;

public class HttpInterceptorService : IHttpInterceptorService
{
    private readonly IHttpClientInterceptor _interceptor;
    private readonly AuthenticationStateProvider _authProvider;
    private readonly NavigationManager _navigationManager;
    private readonly SessionStorageInterop _sessionStorageInterop;
    private readonly AuthenticationHandler _authenticationHandler;

    public HttpInterceptorService(IHttpClientInterceptor interceptor, AuthenticationStateProvider authProvider, NavigationManager navigationManager, SessionStorageInterop sessionStorageInterop, AuthenticationHandler authenticationHandler)
    {
        _interceptor = interceptor;
        _authProvider = authProvider;
        _navigationManager = navigationManager;
        _sessionStorageInterop = sessionStorageInterop;
        _authenticationHandler = authenticationHandler;
    }

    public void RegisterEvent() => _interceptor.BeforeSendAsync += InterceptBeforeHttpAsync;
    public void DisposeEvent() => _interceptor.BeforeSendAsync -= InterceptBeforeHttpAsync;

    private async Task InterceptBeforeHttpAsync(object? sender, HttpClientInterceptorEventArgs e)
    {
        var absPath = e.Request.RequestUri!.AbsolutePath;

        // Contains matches anywhere in the absolute path, so any path holding one of these routes
        // as a substring is skipped.
        bool suspendAuthRefresh =
            absPath.Contains(AuthenticationService.Endpoints.AUTHENTICATE) ||
            absPath.Contains(AuthenticationService.Endpoints.REFRESH) ||
            absPath.Contains("Registration/Register");

        if (suspendAuthRefresh) return;

        // The registered provider must be a CustomAuthenticationStateProvider, or this cast
        // throws.
        var result = await ((CustomAuthenticationStateProvider)_authProvider).DoesTokenRequireRefresh();
        bool setToExpireSoon = result.setToExpireSoon;
        bool tokenExpired = result.tokenExpired;

        // With no stored token both flags are false and no refresh happens.
        if (setToExpireSoon || tokenExpired) await RefreshToken(sender, e);
    }

    private async Task RefreshToken(object? sender, HttpClientInterceptorEventArgs e)
    {
        var response = await _authenticationHandler.Refresh();

        if (response.Succeeded)
        {
            await _sessionStorageInterop.SetAccessToken(response.Data!.AccessToken);
            // The handler's Refresh changes only the default header for later requests; setting
            // this request's own header makes the in-flight request carry the new token.
            e.Request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", response.Data.AccessToken);
        }
        else
        {
            // The login navigation does not cancel the request, which is still sent afterwards.
            _navigationManager.NavigateTo(GeneralRoutes.Login.Url, false, false);
        }
    }
}
