/*
 * Message record that tells the report reducers to restore initial state.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionsReportCase.Actions;

public record ResetTransactionsReportStateAction();
