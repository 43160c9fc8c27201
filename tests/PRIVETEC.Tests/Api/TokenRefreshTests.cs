/*
 * Checks that a request sent while the access token is close to expiry goes out with a refreshed
 * token. One HttpClient, made by the factory with a header-recording handler and hooked to the
 * interceptor, is shared by the authentication state provider, the authentication handler and the
 * registration and user services. An in-memory session storage is also shared by the state
 * provider, the authentication handler and the interceptor. The interceptor must be registered
 * before any intercepted request. The test then registers, signs in through the handler, and makes
 * one authenticated call. Finally it compares the token in session storage with the signed-in one
 * and with the last recorded Authorization header.
 */
using System.Text.Json;
using Blazored.SessionStorage;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using PRIVETEC.BusinessPortal.Shared.Authentication;
using PRIVETEC.BusinessPortal.Shared.Middleware;
using PRIVETEC.BusinessPortal.Shared.Registration;
using PRIVETEC.BusinessPortal.Shared.Services.Users;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.RazorLib.JsInterop;
using Toolbelt.Blazor;
using Toolbelt.Blazor.Extensions.DependencyInjection;
using Xunit;

namespace PRIVETEC.Tests.Api;

/// <summary>
/// A request made while the access token is about to expire goes through
/// HttpInterceptorService, which refreshes the token against the stand-in and sends the request with
/// the new one.
/// </summary>
public class TokenRefreshTests : IDisposable
{
    // 30 seconds is inside the client's 45-second refresh window.
    private readonly PortalApiFactory _api = new(accessTokenSeconds: 30);

    /// <summary>
    /// Disposing the factory shuts down the in-process API that this instance's clients talk to.
    /// </summary>
    public void Dispose() => _api.Dispose();

    [Fact]
    public async Task A_token_about_to_expire_is_refreshed_before_the_request_goes_out()
    {
        var sent = new List<string?>();
        var services = new ServiceCollection().AddHttpClientInterceptor().BuildServiceProvider();
        // The Recorder sits in the client's handler chain, so it sees the Authorization header
        // each request carries as it leaves.
        var http = _api.CreateDefaultClient(new Uri("http://localhost/api/"), new Recorder(sent)).EnableIntercept(services);
        var session = new SessionStorageInterop(new MemorySessionStorage());
        // The state provider, handler and interceptor share one session storage and one client, so
        // a token written by one is the token the others read.
        var state = new CustomAuthenticationStateProvider(session, http);
        var handler = new AuthenticationHandler(state, new AuthenticationService(http), session, http, new Fluxor.Dispatcher(), new NoSnackbar());
        var interceptor = new HttpInterceptorService(services.GetRequiredService<IHttpClientInterceptor>(), state, new TestNavigation(), session, handler);
        // Without this registration no interception takes place, and the request below would go
        // out with the signed-in token.
        interceptor.RegisterEvent();

        var registration = new RegistrationRequest();
        registration.User = new RegistrationUser { FirstName = "Ada", LastName = "Lovelace", Email = "ada@example.com", Phone = "555-123-4567", Password = "Secret#123", ConfirmPassword = "Secret#123", TermsAccepted = true };
        // The business gets its own email and phone here instead of taking the user's.
        registration.Business = new RegistrationBusiness { LegalName = "Analytical Engines LLC", Email = "ada@example.com", Phone = "555-123-4567" };
        registration.Business.Address.Street1 = "1 Main St";
        registration.Business.Address.City = "Austin";
        registration.Business.Address.Zipcode = "78701";
        registration.Business.Address.State = PRIVETEC.Shared.Enums.USState.TX;
        Assert.True((await new RegistrationService(http).Register(registration)).Succeeded);
        // Signing in through the handler, not the bare service, puts the token into the shared
        // session and state objects.
        var signedIn = await handler.Authenticate(new AuthenticationRequest { Email = "ada@example.com", Password = "Secret#123" });
        Assert.True(signedIn.Succeeded, signedIn.Error?.Message);
        // Before any intercepted request, this confirms that the state provider reports (true,
        // false) for the newly issued 30-second token.
        Assert.Equal((true, false), await state.DoesTokenRequireRefresh());

        var me = await new LoggedInUserService(http).Get();

        var refreshed = await session.GetAccessToken();
        Assert.True(me.Succeeded, me.Error?.Message);
        // A token that differs from the one sign-in returned shows that a refresh replaced it in
        // session storage.
        Assert.NotEqual(signedIn.Data.AccessToken, refreshed);
        // The last recorded header must carry the refreshed token, so the refresh happened before
        // the request left.
        Assert.Equal($"Bearer {refreshed}", sent.Last());
    }

    /// <summary>Notes the Authorization header of each request as it leaves the client.</summary>
    private class Recorder(List<string?> sent) : DelegatingHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // A request without an Authorization header records null.
            sent.Add(request.Headers.Authorization?.ToString());
            return base.SendAsync(request, cancellationToken);
        }
    }

    /// <summary>The browser's sessionStorage, in memory.</summary>
    private class MemorySessionStorage : ISessionStorageService
    {
        private readonly Dictionary<string, string> _items = new();
        /// <summary>
        /// Values are stored as JSON strings and read back through the serializer, so stored values
        /// take a serializer round trip.
        /// </summary>
        public ValueTask SetItemAsync<T>(string key, T data, CancellationToken cancellationToken = default) { _items[key] = JsonSerializer.Serialize(data); return ValueTask.CompletedTask; }
        /// <summary>
        /// A missing key yields default for T, which is null for reference types.
        /// </summary>
        public ValueTask<T?> GetItemAsync<T>(string key, CancellationToken cancellationToken = default) => ValueTask.FromResult(_items.TryGetValue(key, out var json) ? JsonSerializer.Deserialize<T>(json) : default);
        public ValueTask RemoveItemAsync(string key, CancellationToken cancellationToken = default) { _items.Remove(key); return ValueTask.CompletedTask; }
        public ValueTask ClearAsync(CancellationToken cancellationToken = default) { _items.Clear(); return ValueTask.CompletedTask; }
        public ValueTask<bool> ContainKeyAsync(string key, CancellationToken cancellationToken = default) => ValueTask.FromResult(_items.ContainsKey(key));
    }

    private class NoSnackbar : ISnackbarErrorHandler
    {
        /// <summary>
        /// Results are dropped, so outcomes show only through the returned results the test asserts
        /// on.
        /// </summary>
        public void ShowResult<T>(IHttpResult<T> httpResult, string successMessage = null, bool showSuccess = true) { }
        public void ShowResult(IHttpResult httpResult, string successMessage = null, bool showSuccess = true) { }
    }

    private class TestNavigation : NavigationManager
    {
        /// <summary>
        /// A NavigationManager must be initialized with its base and current URI before it can be
        /// used.
        /// </summary>
        public TestNavigation() => Initialize("http://localhost:5000/", "http://localhost:5000/");
        /// <summary>
        /// Navigation only updates the current Uri, so any redirect the interceptor asks for needs
        /// no browser.
        /// </summary>
        protected override void NavigateToCore(string uri, bool forceLoad) => Uri = ToAbsoluteUri(uri).ToString();
    }
}
