/*
 * Message record choosing one batch transaction, or null to clear selection.
 */
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionsReportCase.Actions;

public record SelectTransactionAction(BatchTransactionModel? Transaction);
