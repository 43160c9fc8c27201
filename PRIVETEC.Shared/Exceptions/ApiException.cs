/*
 * Exception that carries an HTTP status code alongside its message, set once at construction.
 */
using System.Net;

namespace PRIVETEC.Shared.Exceptions;
public class ApiException : Exception
{
    public HttpStatusCode StatusCode { get; init; }

    public ApiException(string message, HttpStatusCode statusCode) : base(message)
    {
        StatusCode = statusCode;
    }
}
