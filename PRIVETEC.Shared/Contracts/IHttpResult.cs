/*
 * Contracts for HTTP results: a status code, a read-only success flag, and an error holding
 * per-field input errors.
 */
using System.Net;

namespace PRIVETEC.Shared.Contracts;

public interface IHttpError
{
    string ErrorType { get; set; }
    string Message { get; set; }
    List<IInputError> InputErrors { get; set; }
}

public interface IHttpResult
{
    bool Succeeded { get; }
    HttpStatusCode StatusCode { get; set; }
    IHttpError Error { get; set; }
}

/// <summary>
/// Does not extend IHttpResult, so a typed result cannot be used as one unless it implements both.
/// </summary>
public interface IHttpResult<T>
{
    T Data { get; set; }
    bool Succeeded { get; }
    HttpStatusCode StatusCode { get; set; }
    IHttpError Error { get; set; }
}

public interface IInputError
{
    string Message { get; set; }
    string Field { get; set; }
    List<string> FieldPath { get; set; }
}
