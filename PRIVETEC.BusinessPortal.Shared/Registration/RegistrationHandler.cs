/*
 * Sends the registration request and, if it succeeds, signs the new user in on the client.
 * Register forwards the request to RegistrationService and shows the outcome through the snackbar
 * handler. Only on success does it store both tokens in session storage, update the authentication
 * state, put the access token on the HttpClient, and load the returned business and user into the
 * Fluxor store. The response is returned unchanged in either case.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using PRIVETEC.Shared.Models;
using PRIVETEC.BusinessPortal.Shared.Authentication;
using PRIVETEC.Shared.RazorLib.JsInterop;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase.Actions;
using Fluxor;
using System.Net.Http.Json;
using System.Net.Http.Headers;
using PRIVETEC.Shared.Client.Store.Store.Users.LoggedInUserCase.Actions;
using PRIVETEC.Shared.Client.Handlers;

namespace PRIVETEC.BusinessPortal.Shared.Registration;

public class RegistrationHandler
{
    private readonly AuthenticationStateProvider _authenticationStateProvider;
    private readonly RegistrationService _registrationService;
    private readonly SessionStorageInterop _sessionStorageInterop;
    private readonly HttpClient _httpClient;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;

    public RegistrationHandler(
        AuthenticationStateProvider authenticationStateProvider, 
        RegistrationService registrationService,
        SessionStorageInterop sessionStorageInterop, 
        HttpClient httpClient, 
        IDispatcher dispatcher, 
        ISnackbarErrorHandler snackbarErrorHandler)
    {

        _authenticationStateProvider = authenticationStateProvider;
        _registrationService = registrationService;
        _sessionStorageInterop = sessionStorageInterop;
        _httpClient = httpClient;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
    }

    public async Task<HttpResult<RegistrationResponse>> Register(RegistrationRequest request)
    {
        var response = await _registrationService.Register(request);
        // This runs before the success check, so failed registrations are reported as well.
        _snackbarErrorHandler.ShowResult(response, "Registration Successful", false);

        if (response.Succeeded)
        {
            // The success steps cast the injected provider to CustomAuthenticationStateProvider,
            // which throws InvalidCastException if a different provider is registered.
            await _sessionStorageInterop.SetAccessToken(response.Data.AccessToken);
            await _sessionStorageInterop.SetRefreshToken(response.Data.RefreshToken);

            ((CustomAuthenticationStateProvider)_authenticationStateProvider).NotifyUserAuthentication(response.Data.AccessToken);

            // This sets the Bearer header for every later request sent through this HttpClient
            // instance, not just the next one.
            _httpClient.DefaultRequestHeaders.Authorization = 
                new AuthenticationHeaderValue("Bearer", response.Data.AccessToken);

            // The store receives the returned business and the user converted by ToLoggedInUser.
            _dispatcher.Dispatch(new SelectBusinessAction(response.Data.Business));

            _dispatcher.Dispatch(new UpdateLoggedInUserAction(response.Data.BusinessUser.ToLoggedInUser()));
        }

        return response;
    }
}
