// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using System.Net;
using PRIVETEC.Shared.Models;

namespace PortalApi;

/// <summary>
/// Every answer is an HttpResult (with Data when the client reads one), the body the client's
/// ApiService deserializes for success and failure alike; the HTTP status is set to match.
/// </summary>
public static class Answers
{
    public static IResult Ok<T>(T data) =>
        Results.Json(new HttpResult<T>(data) { StatusCode = HttpStatusCode.OK }, Json.Options);

    public static IResult Ok() =>
        Results.Json(new HttpResult { StatusCode = HttpStatusCode.OK }, Json.Options);

    public static IResult Fail(HttpStatusCode status, string message, List<InputError>? inputErrors = null) =>
        Results.Json(
            new HttpResult(inputErrors is { Count: > 0 } ? new HttpError(message, inputErrors) : new HttpError(message), status),
            Json.Options,
            statusCode: (int)status);

    public static IResult BadRequest(string message, List<InputError>? inputErrors = null) =>
        Fail(HttpStatusCode.BadRequest, message, inputErrors);

    public static IResult NotFound(string what) =>
        Fail(HttpStatusCode.NotFound, $"{what} was not found");

    public static IResult Unauthorized() =>
        Fail(HttpStatusCode.Unauthorized, "You must be signed in");

    public static IResult Forbidden() =>
        Fail(HttpStatusCode.Forbidden, "You are not allowed to do this");
}
