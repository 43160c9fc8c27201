/*
 * Opens a URL through the browser's window.open via JS interop, in a new tab or window by default.
 */
using PRIVETEC.Shared.Client.Interop;
using Microsoft.JSInterop;

namespace PRIVETEC.Shared.RazorLib.JsInterop;

public class NavigationInterop : INavigationInterop
{
    private readonly IJSRuntime _jsRuntime;

    public NavigationInterop(IJSRuntime jsRuntime)
    {
        _jsRuntime = jsRuntime;
    }

    public async Task NavigateTo(string url, string navigationTarget = "_blank")
    {
        await _jsRuntime.InvokeVoidAsync("open", url, navigationTarget);
    }
}
