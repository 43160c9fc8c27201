/*
 * Turns HTTP call results into MudBlazor snackbar toasts: a success toast when wanted, or an error
 * toast built from the error message and any per-field input errors. Both result overloads follow
 * the same flow and pass failures to ShowError_Snackbar, so error formatting is kept in one
 * method.
 */
using System.Net;
using PRIVETEC.Shared.Contracts;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Helpers.Base
{
    public class ErrorHandler : IErrorHandler
    {
        private readonly ISnackbar _snackbar;

        public ErrorHandler(ISnackbar snackbar)
        {
            _snackbar = snackbar;
        }

        /// <summary>
        /// On success this shows successMessage, or "Success" when it is null, empty or whitespace.
        /// Setting showSuccess to false hides only the success toast; failures are still reported.
        /// </summary>
        public void ShowResult_Snackbar<T>(
            IHttpResult<T> httpResult, 
            string successMessage = null,
            bool showSuccess = true)
        {
            if (httpResult.Succeeded)
            {
                if (showSuccess)
                {
                    if (string.IsNullOrWhiteSpace(successMessage))
                        _snackbar.Add("Success", Severity.Success);
                    else
                        _snackbar.Add(successMessage, Severity.Success);
                }
            }
            else
            {
                ShowError_Snackbar(httpResult.Error);
            }
        }

        /// <summary>
        /// Same flow as the generic overload, for results that carry no data.
        /// </summary>
        public void ShowResult_Snackbar(
            IHttpResult httpResult, 
            string successMessage = null,
            bool showSuccess = true)
        {
            if (httpResult.Succeeded)
            {
                if (showSuccess)
                {
                    if (string.IsNullOrWhiteSpace(successMessage))
                        _snackbar.Add("Success", Severity.Success);
                    else
                        _snackbar.Add(successMessage, Severity.Success);
                }
            }
            else
            {
                ShowError_Snackbar(httpResult.Error);
            }
        }
        public void ShowError_Snackbar(IHttpError httpError)
        {
            // A failed result with no error object shows no toast at all.
            if (httpError == null) return;

            string formattedMessage;

            // Message and field texts are HTML-encoded before being put into HTML.
            if (httpError.InputErrors?.Count > 0)
            {
                // The message goes in a bold heading block, followed by one line per field in the
                // form "field: message".
                formattedMessage = $"<div class=\"mb-4\" style=\"font-size: 1.1rem;\"><b>{WebUtility.HtmlEncode(httpError.Message)}</b></div>";

                foreach (var inputError in httpError.InputErrors)
                {
                    formattedMessage += $"<div class=\"mb-1\"><b>{WebUtility.HtmlEncode(inputError.Field)}</b>: {WebUtility.HtmlEncode(inputError.Message)}</div>";
                }
            }
            else
            {
                formattedMessage = $"<div>{WebUtility.HtmlEncode(httpError.Message)}</div>";
            }

            _snackbar.Add(new MarkupString(formattedMessage), Severity.Error, config =>
            {
                // Display time grows with the number of field errors: three input errors give 2500
                // + 3 × 1000 = 5500 ms, and none give 2500 ms.
                config.VisibleStateDuration = 2500 + (httpError.InputErrors?.Count ?? 0) * 1000;
            });
        }
    }
}
