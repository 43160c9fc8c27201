/*
 * Holds the claim type name under which a business identifier is carried.
 */
namespace PRIVETEC.Shared.Definitions;

public static class CustomClaims
{
    public const string BUSINESS_ID = "BusinessId";
}
