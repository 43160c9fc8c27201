/*
 * Holds the same Bearer scheme text as HttpClientHeaders, so the two constants are interchangeable
 * while their values match.
 */
namespace PRIVETEC.Shared.Definitions.Http;

public static class HttpHeaderDefinitions
{
    public const string BEARER = "Bearer";
}
