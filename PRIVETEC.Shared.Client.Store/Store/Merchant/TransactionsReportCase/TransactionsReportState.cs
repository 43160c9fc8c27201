/*
 * Fluxor feature for the report: the batch transaction list, the selected one and the request
 * filter, all set through the primary constructor so reducers can rebuild state in one call.
 */
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Merchant.Batch;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionsReportCase;

public class TransactionsReportState(List<BatchTransactionModel>? transactions = null, BatchTransactionModel? selectedTransaction = null, TransactionsRequest? transactionsRequest = null) : Feature<TransactionsReportState>
{
    /// <summary>
    /// A null request falls back to a window from 14 days before today through today, read from the
    /// local clock when the state is built.
    /// </summary>
    public TransactionsRequest TransactionsRequest { get; set; } = transactionsRequest ?? new TransactionsRequest
    {
        TransactionDateAfter = DateOnly.FromDateTime(DateTime.Today).AddDays(-14),
        TransactionDateBefore = DateOnly.FromDateTime(DateTime.Today)
    };
    
    public List<BatchTransactionModel>? Transactions { get; set; } = transactions;
        
    public BatchTransactionModel? SelectedTransaction { get; set; } = selectedTransaction;
    
    public override string GetName() => "Transactions Report State";

    protected override TransactionsReportState GetInitialState()
    {
        return new TransactionsReportState();
    }
        
    /// <summary>
    /// Builds a new default state, so the date window is recomputed from today.
    /// </summary>
    public TransactionsReportState ResetState() => GetInitialState();
}
