/*
 * Results of HTTP calls, with and without a payload; Succeeded is derived from Error being null,
 * so assigning Error later turns a result into a failure.
 */
using System.Net;

using PRIVETEC.Shared.Contracts;

namespace PRIVETEC.Shared.Models;

public class HttpResult<T> : IHttpResult<T>
{
    /// <summary>
    /// Counts as success with default Data, and StatusCode stays 0 because nothing sets it.
    /// </summary>
    public HttpResult()
    {
    }

    public HttpResult(T data)
    {
        Data = data;
        Error = null;
    }

    /// <summary>
    /// StatusCode stays 0 here; only the two-argument form records one.
    /// </summary>
    public HttpResult(IHttpError error)
    {
        Data = default;
        Error = error;
    }

    public HttpResult(IHttpError error, HttpStatusCode statusCode)
    {
        Data = default;
        Error = error;
        StatusCode = statusCode;
    }

    public T Data { get; set; }
    public bool Succeeded => Error == null;
    public HttpStatusCode StatusCode { get; set; }
    public IHttpError Error { get; set; }
}

public class HttpResult : IHttpResult
{
    public HttpResult()
    {
        Error = null;
    }

    public HttpResult(IHttpError error)
    {
        Error = error;
    }

    public HttpResult(IHttpError error, HttpStatusCode statusCode)
    {
        Error = error;
        StatusCode = statusCode;
    }

    /// <summary>
    /// Wraps the message in an HttpError with no error type, so this form starts as a failure.
    /// </summary>
    public HttpResult(string error)
    {
        Error = new HttpError(error);
    }
    public bool Succeeded => Error == null;
    public HttpStatusCode StatusCode { get; set; }
    public IHttpError Error { get; set; }
}
