/*
 * Immutable response record reporting whether a paystubs account exists, with value equality.
 */
namespace PRIVETEC.Shared.Account;

public record CheckPaystubsAccountResponse(bool PaystubsAccountExists);
