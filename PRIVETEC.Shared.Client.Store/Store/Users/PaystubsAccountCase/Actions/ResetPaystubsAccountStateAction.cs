/*
 * Action that returns the paystubs account feature to its empty state.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Users.PaystubsAccountCase.Actions;
public record ResetPaystubsAccountStateAction();
