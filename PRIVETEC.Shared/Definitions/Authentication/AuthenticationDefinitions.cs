/*
 * String constants for a JWT authentication type name and the standard "exp" expiry claim key.
 */
namespace PRIVETEC.Shared.Definitions.Authentication;

public static class AuthenticationDefinitions
{
    public const string JWT_AUTHENTICATION_TYPE = "jwtAuthType";
    public const string JWT_EXPIRY_CODE = "exp";
}
