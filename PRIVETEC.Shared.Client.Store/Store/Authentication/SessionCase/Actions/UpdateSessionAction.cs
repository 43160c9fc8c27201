/*
 * Fluxor action carrying new access and refresh tokens; either may be null.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Authentication.SessionCase.Actions;

public record UpdateSessionAction(string? AccessToken, string? RefreshToken);
