/*
 * Sends files to the browser for download through one JS function that takes a full file name and
 * base64 content. The string overload UTF-8 encodes the text and base64s it first, so "hi" becomes
 * "aGk="; the other overload passes fileData.File unchanged.
 */
using System.Text;
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models;
using Microsoft.JSInterop;

namespace PRIVETEC.Shared.RazorLib.JsInterop;

public class DownloaderInterop : IDownloaderInterop
{
    public DownloaderInterop(IJSRuntime jsRuntime)
    {
        _jsRuntime = jsRuntime;
    }

    private readonly IJSRuntime _jsRuntime;

    public async Task DownloadFile(FileData fileData, string fileName, FileExtensionName extension)
    {
        // The name is built from fileName, a dot and the extension's Description.
        await _jsRuntime.InvokeVoidAsync(
            "Downloader.exportBytesBase64",
            fileName + "." + extension.Description(), fileData.File);
    }

    public async Task DownloadFile(string fileString, string fileName, FileExtensionName extension)
    {
        await _jsRuntime.InvokeVoidAsync(
            "Downloader.exportBytesBase64",
            fileName + "." + extension.Description(), Convert.ToBase64String(Encoding.UTF8.GetBytes(fileString)));
    }
}
