/*
 * Holds the access token string returned from a token refresh as an immutable record.
 */
namespace PRIVETEC.BusinessPortal.Shared.Authentication;

public record RefreshTokenResponse(string AccessToken);
