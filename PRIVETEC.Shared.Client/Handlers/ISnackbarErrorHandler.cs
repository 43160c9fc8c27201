/*
 * Declares reporting of a typed or untyped HTTP result, with an optional success message and a
 * flag to skip success reporting.
 */
using PRIVETEC.Shared.Contracts;

namespace PRIVETEC.Shared.Client.Handlers;

public interface ISnackbarErrorHandler
{
    void ShowResult<T>(IHttpResult<T> httpResult, string successMessage = null, bool showSuccess = true);
    void ShowResult(IHttpResult httpResult, string successMessage = null, bool showSuccess = true);
}
