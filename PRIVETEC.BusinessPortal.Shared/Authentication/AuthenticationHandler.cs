/*
 * Runs sign-in, token refresh and sign-out for the portal client. A successful login writes both
 * tokens to session storage and tells the auth state provider the user is signed in. It also puts
 * the access token on the shared HttpClient as a bearer header and dispatches Fluxor actions
 * holding the business and the logged-in user. Refresh reads the stored token pair, posts it, and
 * on success replaces only the access token and header. Logout undoes each of these steps. The
 * state these methods share lives in session storage, the HttpClient default headers and the
 * Fluxor store.
 */
using Microsoft.AspNetCore.Components.Authorization;
using System.Net.Http.Headers;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.RazorLib.JsInterop;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Client.Handlers;

using AccessStore = PRIVETEC.Shared.Client.Store.Store.General.BusinessCase.Actions;
using LoggedInStore = PRIVETEC.Shared.Client.Store.Store.Users.LoggedInUserCase.Actions;
using Fluxor;

namespace PRIVETEC.BusinessPortal.Shared.Authentication;

public class AuthenticationHandler
{
    private readonly AuthenticationStateProvider _authenticationStateProvider;
    private readonly AuthenticationService _authenticationService;
    private readonly SessionStorageInterop _sessionStorageInterop;
    private readonly HttpClient _httpClient;
    private readonly IDispatcher _dispatcher;
    readonly ISnackbarErrorHandler _snackbarErrorHandler;

    public AuthenticationHandler(AuthenticationStateProvider authenticationStateProvider, AuthenticationService authenticationService, SessionStorageInterop sessionStorageInterop, HttpClient httpClient, IDispatcher dispatcher, ISnackbarErrorHandler snackbarErrorHandler)
    {
        _authenticationStateProvider = authenticationStateProvider;
        _authenticationService = authenticationService;
        _sessionStorageInterop = sessionStorageInterop;
        _httpClient = httpClient;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
    }

    public async Task<HttpResult<AuthenticationResponse>> Authenticate(AuthenticationRequest request)
    {
        var response = await _authenticationService.Authenticate(request);

        // The result goes to the snackbar handler before the success check, so it is passed along
        // whether or not the login succeeded.
        _snackbarErrorHandler.ShowResult(response, string.Empty, false);

        if (response.Succeeded)
        {
            // Tokens are stored first so later calls to GetAuthenticationStateAsync and Refresh
            // can read them. The cast on the next line throws InvalidCastException if the
            // registered provider is not a CustomAuthenticationStateProvider.
            await _sessionStorageInterop.SetAccessToken(response.Data.AccessToken);
            await _sessionStorageInterop.SetRefreshToken(response.Data.RefreshToken);
            ((CustomAuthenticationStateProvider)_authenticationStateProvider).NotifyUserAuthentication(response.Data.AccessToken);
            // Every later request on this shared HttpClient carries the new access token.
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", response.Data.AccessToken);

            // Store business model in Fluxor store
            var action = new AccessStore.SelectBusinessAction(response.Data.Business);
            // The business from the login response becomes the selected business in the store.
            _dispatcher.Dispatch(action);

            // Store the logged in user in Fluxor store
            var loggedInAction = new LoggedInStore.UpdateLoggedInUserAction(response.Data.BusinessUser.ToLoggedInUser());
            _dispatcher.Dispatch(loggedInAction);
        }

        return response;
    }

    /// <summary>
    /// Posts the stored access and refresh tokens as they are, including null or empty values. On
    /// success only the access token is written back, so the stored refresh token is kept.
    /// </summary>
    public async Task<HttpResult<RefreshTokenResponse>> Refresh()
    {
        var accessToken = await _sessionStorageInterop.GetAccessToken();
        var refreshToken = await _sessionStorageInterop.GetRefreshToken();
        var request = new RefreshTokenRequest(accessToken, refreshToken);

        var response = await _authenticationService.Refresh(request);

        if (response.Succeeded)
        {
            await _sessionStorageInterop.SetAccessToken(response.Data.AccessToken);
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", response.Data.AccessToken);
        }

        return response;
    }

    /// <summary>
    /// Clears both tokens, pushes the anonymous state, drops the bearer header and resets the
    /// business and logged-in user slices that Authenticate filled.
    /// </summary>
    public async Task Logout()
    {
        await _sessionStorageInterop.SetAccessToken(null);
        await _sessionStorageInterop.SetRefreshToken(null);
        ((CustomAuthenticationStateProvider)_authenticationStateProvider).NotifyUserLogout();
        _httpClient.DefaultRequestHeaders.Authorization = null;
        _dispatcher.Dispatch(new AccessStore.ResetBusinessStateAction());
        _dispatcher.Dispatch(new LoggedInStore.ResetLoggedInUserStateAction());
    }
}
