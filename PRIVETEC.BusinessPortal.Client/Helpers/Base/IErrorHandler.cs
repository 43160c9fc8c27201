/*
 * Contract for showing HTTP results and errors as snackbar toasts. The result overloads take an
 * optional success text and can suppress the success toast.
 */
using PRIVETEC.Shared.Contracts;

namespace PRIVETEC.BusinessPortal.Client.Helpers.Base
{
    public interface IErrorHandler
    {
        void ShowError_Snackbar(IHttpError error);
        void ShowResult_Snackbar(IHttpResult httpResult, string successMessage = null, bool showSuccess = true);
        void ShowResult_Snackbar<T>(IHttpResult<T> httpResult, string successMessage = null, bool showSuccess = true);
    }
}
