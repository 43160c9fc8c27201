/*
 * Message record carrying a new request filter for the transactions report.
 */
using PRIVETEC.Shared.Merchant.Batch;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionsReportCase.Actions;

public record UpdateTransactionsRequestAction(TransactionsRequest Request);
