/*
 * Message record carrying a replacement batch transaction list, which may be null.
 */
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionsReportCase.Actions;

public record UpdateTransactionsAction(List<BatchTransactionModel>? Transactions);
