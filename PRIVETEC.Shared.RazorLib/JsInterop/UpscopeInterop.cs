/*
 * Connects the page's script-side session object to the logged-in user by passing their id, full
 * name and email through JS interop.
 */
using PRIVETEC.Shared.Users;
using Microsoft.JSInterop;

namespace PRIVETEC.Shared.RazorLib.JsInterop;

public class UpscopeInterop
{
    private readonly IJSRuntime _jsRuntime;

    public UpscopeInterop(IJSRuntime jsRuntime)
    {
        _jsRuntime = jsRuntime;
    }

    public async Task Connect(LoggedInUser loggedInUser)
    {
        await _jsRuntime.InvokeVoidAsync("UpscopeSession.connect", loggedInUser.Id, loggedInUser.FullName, loggedInUser.Email);
    }
}
