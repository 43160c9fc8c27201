/*
 * Tests whether a status code lies in the 2xx range, from 200 to 299 inclusive.
 */
using System.Net;

namespace PRIVETEC.Shared.Extensions;

public static class HttpStatusCodeExtensions
{
    public static bool IsSuccess(this HttpStatusCode statusCode)
    {
        return (int)statusCode >= 200 && (int)statusCode <= 299;
    }
}
