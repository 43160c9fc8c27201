/*
 * Builds the client's sign-in services over one HttpClient whose requests go to FakeApi, with
 * Toolbelt's interceptor enabled on it. The auth state provider, the authentication handler, the
 * registration handler and the interceptor service all share that client and one in-memory session
 * storage. A Fluxor dispatcher records each dispatched action. xUnit builds this graph afresh for
 * each test. The tests check what sign-in, sign-out, registration, a refused sign-in and a refused
 * refresh leave behind: tokens, the bearer header, the auth state, actions and navigation.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Blazored.SessionStorage;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using PRIVETEC.BusinessPortal.Shared.Authentication;
using PRIVETEC.BusinessPortal.Shared.Middleware;
using PRIVETEC.BusinessPortal.Shared.Registration;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Users.LoggedInUserCase.Actions;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.RazorLib.JsInterop;
using Toolbelt.Blazor;
using Toolbelt.Blazor.Extensions.DependencyInjection;
using Xunit;

namespace PRIVETEC.Tests.BusinessPortalShared;

/// <summary>
/// Sign-in as the client wires it: one intercepted HttpClient shared by the auth services, tokens in
/// session storage, and an API that answers with the HttpResult wrapper.
/// </summary>
public class SignInTests
{
    /// <summary>The API: answers each request by its path.</summary>
    private sealed class FakeApi : HttpMessageHandler
    {
        /// <summary>
        /// Keys are absolute paths and include the base address's "/api/" segment. Any path without
        /// an answer gets 200 with a null data wrapper.
        /// </summary>
        public readonly Dictionary<string, Func<HttpResponseMessage>> Answers = new();

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            Task.FromResult(Answers.TryGetValue(request.RequestUri!.AbsolutePath, out var answer)
                ? answer()
                : new HttpResponseMessage(HttpStatusCode.OK) { Content = JsonContent.Create(new { data = (object?)null }) });
    }

    /// <summary>
    /// Discards every result, so the handlers run without any UI.
    /// </summary>
    private sealed class SilentSnackbar : ISnackbarErrorHandler
    {
        public void ShowResult<T>(IHttpResult<T> httpResult, string successMessage = null, bool showSuccess = true) { }
        public void ShowResult(IHttpResult httpResult, string successMessage = null, bool showSuccess = true) { }
    }

    private sealed class TestNavigation : NavigationManager
    {
        /// <summary>
        /// NavigationManager must be initialised before use. Both base and current URI start at the
        /// site root.
        /// </summary>
        public TestNavigation() => Initialize("http://localhost/", "http://localhost/");

        /// <summary>
        /// Navigation only updates Uri, so a test can read where the client was sent.
        /// </summary>
        protected override void NavigateToCore(string uri, NavigationOptions options) => Uri = ToAbsoluteUri(uri).ToString();
    }

    private readonly FakeApi _api = new();
    private readonly SessionStorageInterop _storage = new(new CustomAuthenticationStateProviderTests.MemorySessionStorage());
    private readonly HttpClient _httpClient;
    private readonly CustomAuthenticationStateProvider _authState;
    private readonly AuthenticationHandler _authenticationHandler;
    private readonly TestNavigation _navigation = new();
    private readonly List<object> _dispatched = new();
    private readonly Fluxor.Dispatcher _dispatcher = new();

    public SignInTests()
    {
        // AddHttpClientInterceptor registers the interceptor, and EnableIntercept attaches this
        // client to it. Without both, RegisterEvent would see no requests.
        var services = new ServiceCollection().AddHttpClientInterceptor().BuildServiceProvider();
        _httpClient = new HttpClient(_api) { BaseAddress = new Uri("https://localhost:5001/api/") }.EnableIntercept(services);
        _authState = new CustomAuthenticationStateProvider(_storage, _httpClient);
        // Records every action the handlers dispatch, for the assertions on SelectBusinessAction
        // and UpdateLoggedInUserAction.
        _dispatcher.ActionDispatched += (_, e) => _dispatched.Add(e.Action);
        _authenticationHandler = new AuthenticationHandler(_authState, new AuthenticationService(_httpClient), _storage, _httpClient, _dispatcher, new SilentSnackbar());
        // The interceptor service is the only object given the navigation manager. The redirect in
        // the refresh test can only come through it.
        new HttpInterceptorService(services.GetRequiredService<IHttpClientInterceptor>(), _authState, _navigation, _storage, _authenticationHandler).RegisterEvent();
    }

    /// <summary>
    /// Wraps a body in JSON content with the given status, standing in for the API's HttpResult
    /// envelope.
    /// </summary>
    private static HttpResponseMessage Answer(HttpStatusCode status, object body) => new(status) { Content = JsonContent.Create(body) };

    [Fact]
    public async Task Sign_in_stores_both_tokens_and_signs_the_client_in()
    {
        var accessToken = CustomAuthenticationStateProviderTests.Jwt(DateTimeOffset.UtcNow.AddMinutes(15));
        _api.Answers["/api/Authentication/Authenticate"] = () => Answer(HttpStatusCode.OK, new
        {
            data = new { business = new { }, businessUser = new { id = "u1", firstName = "Ada" }, accessToken, refreshToken = "refresh-1" }
        });
        Task<AuthenticationState>? announced = null;
        // Keeps the task the provider announces, so the test can await the new state after
        // Authenticate returns.
        _authState.AuthenticationStateChanged += state => announced = state;

        var result = await _authenticationHandler.Authenticate(new AuthenticationRequest { Email = "owner@example.com", Password = "secret" });

        Assert.True(result.Succeeded);
        Assert.Equal(accessToken, await _storage.GetAccessToken());
        Assert.Equal("refresh-1", await _storage.GetRefreshToken());
        Assert.Equal(accessToken, _httpClient.DefaultRequestHeaders.Authorization!.Parameter);
        // The announced state must already be authenticated; being merely raised is not enough.
        Assert.True((await announced!).User.Identity!.IsAuthenticated);
        Assert.Contains(_dispatched, a => a is SelectBusinessAction);
        // Property pattern: the dispatched user must carry the first name from the API body.
        Assert.Contains(_dispatched, a => a is UpdateLoggedInUserAction { LoggedInUser.FirstName: "Ada" });
    }

    [Fact]
    public async Task Signing_out_leaves_no_token_to_sign_the_reloaded_page_in_again()
    {
        // The stored token is valid for 15 minutes. Only Logout can make the provider read a
        // signed-out user.
        await _storage.SetAccessToken(CustomAuthenticationStateProviderTests.Jwt(DateTimeOffset.UtcNow.AddMinutes(15)));
        await _storage.SetRefreshToken("refresh-1");

        await _authenticationHandler.Logout();

        Assert.False((await _authState.GetAuthenticationStateAsync()).User.Identity!.IsAuthenticated);
        Assert.Null(await _storage.GetRefreshToken());
    }

    [Fact]
    public async Task Registering_signs_the_new_user_in()
    {
        var accessToken = CustomAuthenticationStateProviderTests.Jwt(DateTimeOffset.UtcNow.AddMinutes(15));
        _api.Answers["/api/Registration/Register"] = () => Answer(HttpStatusCode.OK, new
        {
            data = new { business = new { legalName = "Acme" }, businessUser = new { id = "u1", firstName = "Ada" }, accessToken, refreshToken = "refresh-1" }
        });
        // Built like the authentication handler, over the shared client, storage and dispatcher.
        var registrationHandler = new RegistrationHandler(_authState, new RegistrationService(_httpClient), _storage, _httpClient, _dispatcher, new SilentSnackbar());

        // An empty request is enough, since FakeApi answers by path and ignores the body.
        var result = await registrationHandler.Register(new RegistrationRequest());

        Assert.True(result.Succeeded);
        Assert.Equal(accessToken, await _storage.GetAccessToken());
        Assert.Equal(accessToken, _httpClient.DefaultRequestHeaders.Authorization!.Parameter);
        Assert.True((await _authState.GetAuthenticationStateAsync()).User.Identity!.IsAuthenticated);
        Assert.Contains(_dispatched, a => a is UpdateLoggedInUserAction { LoggedInUser.FirstName: "Ada" });
    }

    [Fact]
    public async Task Refused_sign_in_returns_the_API_error_and_leaves_the_client_signed_out()
    {
        _api.Answers["/api/Authentication/Authenticate"] = () =>
            Answer(HttpStatusCode.Unauthorized, new { error = new { message = "Invalid credentials" } });

        var result = await _authenticationHandler.Authenticate(new AuthenticationRequest { Email = "owner@example.com", Password = "wrong" });

        Assert.False(result.Succeeded);
        // The API's status and error message are passed through unchanged.
        Assert.Equal(HttpStatusCode.Unauthorized, result.StatusCode);
        Assert.Equal("Invalid credentials", result.Error.Message);
        Assert.Null(await _storage.GetAccessToken());
        Assert.Null(_httpClient.DefaultRequestHeaders.Authorization);
        // On refusal nothing is stored, no header is set and no action is dispatched.
        Assert.Empty(_dispatched);
    }

    [Fact]
    public async Task Refused_refresh_sends_the_user_to_login()
    {
        // A token that expired 10 seconds ago, so the next request needs a refresh.
        await _storage.SetAccessToken(CustomAuthenticationStateProviderTests.Jwt(DateTimeOffset.UtcNow.AddSeconds(-10)));
        _api.Answers["/api/Authentication/Refresh"] = () =>
            Answer(HttpStatusCode.Unauthorized, new { error = new { message = "Refresh token expired" } });

        // Any request through the intercepted client sets off the refresh. Payroll/Get has no
        // answer of its own.
        await _httpClient.GetAsync("Payroll/Get");

        Assert.Equal("http://localhost/login", _navigation.Uri);
    }
}
