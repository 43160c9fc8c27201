/*
 * Action that marks one paystubs account as the current selection.
 */
using PRIVETEC.Shared.Users.Paystubs;

namespace PRIVETEC.Shared.Client.Store.Store.Users.PaystubsAccountCase.Actions;

public record SelectPaystubsAccountAction(PaystubsAccountDto PaystubsAccount);
