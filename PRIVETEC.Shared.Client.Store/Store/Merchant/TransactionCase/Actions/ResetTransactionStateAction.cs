/*
 * Message record that tells the transaction reducers to restore initial state.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase.Actions;

public record ResetTransactionStateAction();
