/*
 * Describes a failed HTTP call: a message, an optional error type, and a list of per-field input
 * errors.
 */
using PRIVETEC.Shared.Contracts;

namespace PRIVETEC.Shared.Models;

public class HttpError : IHttpError
{
    public HttpError()
    {
        InputErrors = [];
    }

    public HttpError(string message, string errorType = null)
    {
        Message = message;
        ErrorType = errorType;
        InputErrors = [];
    }

    public HttpError(string message, List<InputError> inputErrors)
    {
        // The list is created first so AddRange copies the items rather than sharing the caller's
        // list; a null inputErrors throws.
        InputErrors = [];
        Message = message;
        InputErrors.AddRange(inputErrors);
    }

    public string ErrorType { get; set; }
    public string Message { get; set; }
    public List<IInputError> InputErrors { get; set; }
}
