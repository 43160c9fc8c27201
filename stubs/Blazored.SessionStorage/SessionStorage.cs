// Stand-in for the Blazored.SessionStorage package, which no registry here serves: the members the
// portal calls, over the browser's sessionStorage through IJSRuntime, values kept as JSON.
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;

namespace Blazored.SessionStorage;

public interface ISessionStorageService
{
    ValueTask SetItemAsync<T>(string key, T data, CancellationToken cancellationToken = default);
    ValueTask<T?> GetItemAsync<T>(string key, CancellationToken cancellationToken = default);
    ValueTask RemoveItemAsync(string key, CancellationToken cancellationToken = default);
    ValueTask ClearAsync(CancellationToken cancellationToken = default);
    ValueTask<bool> ContainKeyAsync(string key, CancellationToken cancellationToken = default);
}

public class SessionStorageService : ISessionStorageService
{
    private readonly IJSRuntime _jsRuntime;

    public SessionStorageService(IJSRuntime jsRuntime) => _jsRuntime = jsRuntime;

    /// <summary>
    /// This stub has no key check and raises no Changing or Changed event, whereas
    /// Blazored.SessionStorage throws ArgumentNullException for an empty key and raises those
    /// events around each write.
    /// </summary>
    public ValueTask SetItemAsync<T>(string key, T data, CancellationToken cancellationToken = default) =>
        _jsRuntime.InvokeVoidAsync("sessionStorage.setItem", cancellationToken, key, JsonSerializer.Serialize(data));

    public async ValueTask<T?> GetItemAsync<T>(string key, CancellationToken cancellationToken = default)
    {
        var json = await _jsRuntime.InvokeAsync<string?>("sessionStorage.getItem", cancellationToken, key);
        return string.IsNullOrEmpty(json) ? default : JsonSerializer.Deserialize<T>(json);
    }

    public ValueTask RemoveItemAsync(string key, CancellationToken cancellationToken = default) =>
        _jsRuntime.InvokeVoidAsync("sessionStorage.removeItem", cancellationToken, key);

    public ValueTask ClearAsync(CancellationToken cancellationToken = default) =>
        _jsRuntime.InvokeVoidAsync("sessionStorage.clear", cancellationToken);

    public async ValueTask<bool> ContainKeyAsync(string key, CancellationToken cancellationToken = default) =>
        await _jsRuntime.InvokeAsync<string?>("sessionStorage.getItem", cancellationToken, key) is not null;
}

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddBlazoredSessionStorage(this IServiceCollection services) =>
        services.AddScoped<ISessionStorageService, SessionStorageService>();
}
