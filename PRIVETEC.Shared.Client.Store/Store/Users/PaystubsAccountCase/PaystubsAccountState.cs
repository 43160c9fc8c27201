/*
 * Fluxor feature state for paystubs accounts: a list plus a selected account. Both stay null after
 * the parameterless constructor, which GetInitialState uses to build the initial state.
 */
using PRIVETEC.Shared.Users.Paystubs;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Users.PaystubsAccountCase;

public class PaystubsAccountState : Feature<PaystubsAccountState>
{
    public PaystubsAccountState()
    {
        
    }
    
    /// <summary>
    /// Stores the list and selection exactly as given; the reducers pass in the values for the next
    /// state.
    /// </summary>
    public PaystubsAccountState(List<PaystubsAccountDto> paystubsAccounts, PaystubsAccountDto selectedPaystubsAccount)
    {
        PaystubsAccounts = paystubsAccounts;
        SelectedPaystubsAccount = selectedPaystubsAccount;
    }

    public List<PaystubsAccountDto> PaystubsAccounts { get; set; }
    public PaystubsAccountDto SelectedPaystubsAccount { get; set; }
    
    public override string GetName()
    {
        return "Paystubs Account State";
    }

    protected override PaystubsAccountState GetInitialState()
    {
        return new PaystubsAccountState();
    }
}
