/*
 * Reducers for the paystubs account feature. Each one builds a fresh PaystubsAccountState from the
 * old state and the incoming action.
 */
using PRIVETEC.Shared.Client.Store.Store.Users.PaystubsAccountCase.Actions;
using Fluxor;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.Shared.Client.Store.Store.Users.PaystubsAccountCase;

public static class PaystubsAccountReducers
{
    [ReducerMethod]
    public static PaystubsAccountState ResetPaystubsAccountStateAction(PaystubsAccountState state, ResetPaystubsAccountStateAction action)
    {
        // The reset gives a state whose list and selection are both null.
        return new PaystubsAccountState();
    }

    [ReducerMethod]
    public static PaystubsAccountState UpdatePaystubsAccountsAction(PaystubsAccountState state, UpdatePaystubsAccountsAction action)
    {
        return new PaystubsAccountState(action.PaystubsAccounts, state.SelectedPaystubsAccount);
    }

    [ReducerMethod]
    public static PaystubsAccountState SelectPaystubsAccountAction(PaystubsAccountState state, SelectPaystubsAccountAction action)
    {
        // Selecting also writes the given account into the list, in place of the entry with the
        // same id. The list and the selection then hold the same object.
        return new PaystubsAccountState(state.PaystubsAccounts.Replace(x => x.Id == action.PaystubsAccount?.Id, action.PaystubsAccount), action.PaystubsAccount);
    }
}
