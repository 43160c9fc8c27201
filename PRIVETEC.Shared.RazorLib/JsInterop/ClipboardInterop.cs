/*
 * Passes text to the JavaScript function clipboard.copyToClipboard through the injected IJSRuntime
 * and awaits it, returning no value.
 */
using Microsoft.JSInterop;

namespace PRIVETEC.Shared.RazorLib.JsInterop;

public class ClipboardInterop
{
    private readonly IJSRuntime _jsRuntime;

    public ClipboardInterop(IJSRuntime jsRuntime)
    {
        _jsRuntime = jsRuntime;
    }

    public async Task CopyToClipboard(string textToCopy)
    {
        await _jsRuntime.InvokeVoidAsync(
            "clipboard.copyToClipboard",
            textToCopy);
    }
}
