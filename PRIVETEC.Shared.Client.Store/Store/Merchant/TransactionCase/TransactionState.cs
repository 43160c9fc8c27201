/*
 * Fluxor feature holding the fetched transactions, the selected one and the query request; its
 * initial state has no list, no selection and a new request.
 */
using PRIVETEC.Shared.Merchant.Transactions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase;

public class TransactionState : Feature<TransactionState>
{
    public List<ConvergeTransaction>? Transactions { get; set; }
        
    public ConvergeTransaction? SelectedTransaction { get; set; }
    
    public QueryTransactionsRequest QueryTransactionsRequest { get; set; } = new();
    
    public override string GetName() => "Transactions State";

    protected override TransactionState GetInitialState()
    {
        return new TransactionState();
    }
        
    /// <summary>
    /// Ignores every current value and returns the initial state.
    /// </summary>
    public TransactionState ResetState() => GetInitialState();

    /// <summary>
    /// Shallow copy: the new state points at the same list, selection and request objects.
    /// </summary>
    public TransactionState Copy() => new()
    {
        QueryTransactionsRequest = QueryTransactionsRequest,
        SelectedTransaction = SelectedTransaction,
        Transactions = Transactions
    };
}
