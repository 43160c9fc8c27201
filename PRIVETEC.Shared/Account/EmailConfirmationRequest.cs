/*
 * Immutable request record pairing an identifier string with a token string.
 */
namespace PRIVETEC.Shared.Account;

public record EmailConfirmationRequest(string Id, string Token);
