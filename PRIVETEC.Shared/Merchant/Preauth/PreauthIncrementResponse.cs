/*
 * Holds the result of a preauthorization increment: transaction and invoice IDs, amounts,
 * balances, card brand and type, and the AvsResponse and CvvResponse codes. Non-nullable strings
 * are marked null!, so whoever builds a response must fill them.
 */
using PRIVETEC.Shared.Enums;

namespace PRIVETEC.Shared.Merchant.Preauth;

public class PreauthIncrementResponse
{
    public string TransactionId { get; set; } = null!;
    public decimal? Amount { get; set; }
    public string CardNumber { get; set; } = null!;
    public string AvsResponse { get; set; } = null!;
    public string CvvResponse { get; set; } = null!;
    public string InvoiceNumber { get; set; } = null!;
    public decimal? RequestedAmount { get; set; }
    public decimal? BalanceDue { get; set; }
    public decimal? AccountBalance { get; set; }
    public CardBrand? CardBrand { get; set; }
    public CardType? CardType { get; set; }
}
