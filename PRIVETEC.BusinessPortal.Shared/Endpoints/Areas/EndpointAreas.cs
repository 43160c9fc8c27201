/*
 * Holds internal constants for area prefixes; the merchant area maps to the Elavon path segment.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.Areas
{
    internal static class EndpointAreas
    {
        public const string PLAID_AREA = "Plaid";
        public const string MERCHANT_AREA = "Elavon";
    }
}
