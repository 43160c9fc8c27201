/*
 * Token pair sent to the refresh endpoint, filled from session storage.
 */
namespace PRIVETEC.BusinessPortal.Shared.Authentication;

public record RefreshTokenRequest(string AccessToken, string RefreshToken);
