/*
 * Turns one batch transaction into the seventeen text cells of a chargeback summary line, in the
 * same order as the ChargebacksSummaryGenerator header.
 */
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.Shared.Merchant.Reports.ChargebacksSummary;

public record ChargebackSummaryRow(BatchTransactionModel Transaction)
{
    /// <summary>
    /// Built anew on each read; PaymentDate fills the date column, and a null date or amount gives
    /// a null cell.
    /// </summary>
    public string?[] Cells => [
        Transaction.MerchantId,
        Transaction.ReferenceNumber,
        Transaction.PaymentDate?.ToString("MM/dd/yyyy"),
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
