/*
 * Tests CustomAuthenticationStateProvider against an in-memory session storage wrapped in
 * SessionStorageInterop. The tests check the user and bearer header it derives from a stored
 * token, and its refresh check. The in-memory storage and the Jwt helper are internal so that
 * SignInTests can reuse them.
 */
using System.Text;
using System.Text.Json;
using Blazored.SessionStorage;
using PRIVETEC.BusinessPortal.Shared.Authentication;
using PRIVETEC.Shared.RazorLib.JsInterop;
using Xunit;

namespace PRIVETEC.Tests.BusinessPortalShared;

public class CustomAuthenticationStateProviderTests
{
    /// <summary>Session storage held in memory, in place of the browser's.</summary>
    internal sealed class MemorySessionStorage : ISessionStorageService
    {
        /// <summary>
        /// Values are kept as JSON strings, as browser session storage holds text.
        /// </summary>
        private readonly Dictionary<string, string> _items = new();

        public ValueTask SetItemAsync<T>(string key, T data, CancellationToken cancellationToken = default)
        {
            _items[key] = JsonSerializer.Serialize(data);
            return ValueTask.CompletedTask;
        }

        public ValueTask<T?> GetItemAsync<T>(string key, CancellationToken cancellationToken = default) =>
            ValueTask.FromResult(_items.TryGetValue(key, out var json) ? JsonSerializer.Deserialize<T>(json) : default);

        public ValueTask RemoveItemAsync(string key, CancellationToken cancellationToken = default)
        {
            _items.Remove(key);
            return ValueTask.CompletedTask;
        }

        public ValueTask ClearAsync(CancellationToken cancellationToken = default)
        {
            _items.Clear();
            return ValueTask.CompletedTask;
        }

        public ValueTask<bool> ContainKeyAsync(string key, CancellationToken cancellationToken = default) =>
            ValueTask.FromResult(_items.ContainsKey(key));
    }

    /// <summary>
    /// Builds an unsigned token of header, payload and a literal "sig" segment. Each part is base64
    /// JSON with its '=' padding removed. exp is in Unix seconds, so AddMinutes(10) puts it 600
    /// seconds ahead.
    /// </summary>
    internal static string Jwt(DateTimeOffset expires)
    {
        static string Part(object value) =>
            Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(value))).TrimEnd('=');
        return $"{Part(new { alg = "none" })}.{Part(new { sub = "owner@example.com", exp = expires.ToUnixTimeSeconds() })}.sig";
    }

    private static async Task<(CustomAuthenticationStateProvider provider, HttpClient httpClient)> SignedIn(string? accessToken)
    {
        var storage = new SessionStorageInterop(new MemorySessionStorage());
        // When the token is null nothing is stored, which models a session that never signed in.
        if (accessToken is not null) await storage.SetAccessToken(accessToken);
        var httpClient = new HttpClient();
        // The provider gets the same HttpClient the test returns, so a test can see any
        // Authorization header the provider sets.
        return (new CustomAuthenticationStateProvider(storage, httpClient), httpClient);
    }

    [Fact]
    public async Task Stored_token_gives_a_signed_in_user_and_the_bearer_header()
    {
        var token = Jwt(DateTimeOffset.UtcNow.AddMinutes(10));
        var (provider, httpClient) = await SignedIn(token);

        var state = await provider.GetAuthenticationStateAsync();

        Assert.True(state.User.Identity!.IsAuthenticated);
        Assert.Equal("owner@example.com", state.User.FindFirst("sub")!.Value);
        // Reading the state also sets the stored token as the client's bearer credential.
        Assert.Equal(token, httpClient.DefaultRequestHeaders.Authorization!.Parameter);
    }

    [Fact]
    public async Task Without_a_stored_token_the_user_is_anonymous_and_nothing_is_refreshed()
    {
        var (provider, _) = await SignedIn(null);

        Assert.False((await provider.GetAuthenticationStateAsync()).User.Identity!.IsAuthenticated);
        // With no token, the refresh check is expected to return (false, false).
        Assert.Equal((false, false), await provider.DoesTokenRequireRefresh());
    }

    [Fact]
    public async Task Token_with_more_than_45_seconds_left_needs_no_refresh()
    {
        // 60 seconds remain, which is over the 45-second margin named in the test, so no refresh
        // is expected.
        var (provider, _) = await SignedIn(Jwt(DateTimeOffset.UtcNow.AddSeconds(60)));

        Assert.Equal((false, false), await provider.DoesTokenRequireRefresh());
    }
}
