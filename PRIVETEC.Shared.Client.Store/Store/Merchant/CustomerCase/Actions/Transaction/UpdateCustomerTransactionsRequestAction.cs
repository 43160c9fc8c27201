/*
 * Action that carries a transaction query request, which the reducers store on the customer state.
 */
using PRIVETEC.Shared.Merchant.Transactions;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Transaction;

public record UpdateCustomerTransactionsRequestAction(QueryTransactionsRequest Request);
