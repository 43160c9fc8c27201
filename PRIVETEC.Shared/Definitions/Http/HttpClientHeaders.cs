/*
 * Holds the Bearer authentication scheme word as a constant; HttpHeaderDefinitions holds the same
 * text.
 */
namespace PRIVETEC.Shared.Definitions.Http;

public static class HttpClientHeaders
{
    public const string BEARER = "Bearer";
}
