/*
 * Turns HTTP results into MudBlazor snackbar messages: an optional success toast when the call
 * succeeded, an error toast otherwise. Both ShowResult overloads share the same logic and send
 * failures to ShowError. ShowError renders the main message and any per-field input errors as
 * HTML-encoded markup, and keeps the toast visible longer when there are more field errors.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Contracts;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Handlers;

public class SnackbarErrorHandler : ISnackbarErrorHandler
{
    private readonly ISnackbar _snackbar;

    public SnackbarErrorHandler(ISnackbar snackbar)
    {
        _snackbar = snackbar;
    }

    public void ShowResult<T>(IHttpResult<T> httpResult, string? successMessage = null, bool showSuccess = true)
    {
        if (httpResult.Succeeded)
        {
            if (showSuccess)
                _snackbar.Add(successMessage ?? "Success", Severity.Success);
        }
        else
        {
            ShowError(httpResult.Error);
        }
    }

    public void ShowResult(IHttpResult httpResult, string? successMessage = null, bool showSuccess = true)
    {
        if (httpResult.Succeeded)
        {
            if (showSuccess)
                _snackbar.Add(successMessage ?? "Success", Severity.Success);
        }
        else
        {
            ShowError(httpResult.Error);
        }
    }
    
    private void ShowError(IHttpError httpError)
    {
        string message;
        
        // The null-conditional makes a null InputErrors list compare as false, so that case falls
        // to the plain single-message branch.
        if (httpError.InputErrors?.Count > 0)
        {
            message = $@"<div class=""mb-4"" style=""font-size: 1.1rem;""><b>{System.Net.WebUtility.HtmlEncode(httpError.Message)}</b></div>";

            foreach (var inputError in httpError.InputErrors)
            {
                message = $"{message}<div class=\"mb-1\"><b>{System.Net.WebUtility.HtmlEncode(inputError.Field)}</b>: {System.Net.WebUtility.HtmlEncode(inputError.Message)}</div>";
            }
        }
        else
        {
            message = $"<div>{System.Net.WebUtility.HtmlEncode(httpError.Message)}</div>";
        }
        
        // Visibility grows by one second per field error, e.g. three input errors give 2500 + 3 ×
        // 1000 = 5500 ms.
        _snackbar.Add(new MarkupString(message), Severity.Error, config => config.VisibleStateDuration = 2500 + (httpError.InputErrors?.Count ?? 0) * 1000);
    }
}
