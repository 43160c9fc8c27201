/*
 * Keeps the access token, refresh token and navigation drawer state in browser session storage, so
 * they last only for the tab's session. Each value sits under one of the fixed keys below.
 */
using Blazored.SessionStorage;

namespace PRIVETEC.Shared.RazorLib.JsInterop;

public class SessionStorageInterop
{
    private readonly ISessionStorageService _sessionStorageService;

    public SessionStorageInterop(ISessionStorageService sessionStorageService)
    {
        _sessionStorageService = sessionStorageService;
    }
    
    /// <summary>
    /// Changing a key leaves values written under the old name unread.
    /// </summary>
    private const string ACCESS_TOKEN_KEY = "accessToken";
    private const string REFRESH_TOKEN_KEY = "refreshToken";
    private const string IS_DRAWER_OPEN = "isDrawerOpen";
    
    public async Task<string> GetAccessToken()
    {
        return await _sessionStorageService.GetItemAsync<string>(ACCESS_TOKEN_KEY);
    }

    public async Task SetAccessToken(string accessToken)
    {
        await _sessionStorageService.SetItemAsync(ACCESS_TOKEN_KEY, accessToken);
    }

    public async Task<string> GetRefreshToken()
    {
        return await _sessionStorageService.GetItemAsync<string>(REFRESH_TOKEN_KEY);
    }
        
    public async Task SetRefreshToken(string refreshToken)
    {
        await _sessionStorageService.SetItemAsync(REFRESH_TOKEN_KEY, refreshToken);
    }
    
    public async Task<bool> GetIsDrawerOpen()
    {
        // Reads as nullable so a missing entry can be told apart from false; with nothing stored
        // the drawer defaults to open.
        return await _sessionStorageService.GetItemAsync<bool?>(IS_DRAWER_OPEN) ?? true;
    }
        
    public async Task SetIsDrawerOpen(bool isDrawerOpen)
    {
        await _sessionStorageService.SetItemAsync(IS_DRAWER_OPEN, isDrawerOpen);
    }
}
