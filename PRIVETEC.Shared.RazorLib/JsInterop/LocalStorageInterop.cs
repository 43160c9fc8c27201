/*
 * Wraps browser local storage: a synchronous dark-mode flag under a fixed key plus generic async
 * get and set under a key chosen by the caller.
 */
using Blazored.LocalStorage;

namespace PRIVETEC.Shared.RazorLib.JsInterop;

public class LocalStorageInterop
{
    private readonly ISyncLocalStorageService _syncLocalStorageService;
    private readonly ILocalStorageService _localStorageService;

    public LocalStorageInterop(ISyncLocalStorageService syncLocalStorageService, ILocalStorageService localStorageService)
    {
        _syncLocalStorageService = syncLocalStorageService;
        _localStorageService = localStorageService;
    }
    
    public bool DarkMode
    {
        // Uses the synchronous service so the flag can be read inside a property getter without
        // awaiting.
        get => _syncLocalStorageService.GetItem<bool>("darkMode");
        set => _syncLocalStorageService.SetItem("darkMode", value);
    }
    
    public async Task Set<T>(T item, string key)
    {
        await _localStorageService.SetItemAsync(key, item);
    }

    public async Task<T?> Get<T>(string key)
    {
        return await _localStorageService.GetItemAsync<T>(key);
    }
}
