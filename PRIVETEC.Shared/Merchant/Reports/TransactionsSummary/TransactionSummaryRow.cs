/*
 * Turns one batch transaction into the seventeen text cells of a transaction summary line, in the
 * order of the TransactionsSummaryGenerator header.
 */
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.Shared.Merchant.Reports.TransactionsSummary;

public record TransactionSummaryRow(BatchTransactionModel Transaction)
{
    /// <summary>
    /// Rebuilt on each read; unlike the chargeback row it fills the date column from
    /// TransactionDate, and null values give null cells.
    /// </summary>
    public string?[] Cells => [
        Transaction.MerchantId,
        Transaction.ReferenceNumber,
        Transaction.TransactionDate?.ToString("MM/dd/yyyy"),
        Transaction.Amount?.ToString("C"),
        Transaction.SurchargeAmount?.ToString("C"),
        Transaction.ConvenienceAmount?.ToString("C"),
        Transaction.CardPlan,
        Transaction.CardNumber,
        Transaction.CardType,
        Transaction.ChargeType,
        Transaction.ChargeTypeDescription,
        Transaction.CheckNumber,
        Transaction.ChargebackControlNumber,
        Transaction.ChargebackReasonCode,
        Transaction.ChargebackReasonDescription,
        Transaction.CBACQReferenceId,
        Transaction.TerminalId
    ];
}
