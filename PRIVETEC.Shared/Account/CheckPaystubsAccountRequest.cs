/*
 * Immutable request record holding one check identifier string, compared by value.
 */
namespace PRIVETEC.Shared.Account;

public record CheckPaystubsAccountRequest(string CheckId);
