/*
 * Action that replaces the whole paystubs account list while keeping the selection.
 */
using PRIVETEC.Shared.Users.Paystubs;

namespace PRIVETEC.Shared.Client.Store.Store.Users.PaystubsAccountCase.Actions;

public record UpdatePaystubsAccountsAction(List<PaystubsAccountDto> PaystubsAccounts);
