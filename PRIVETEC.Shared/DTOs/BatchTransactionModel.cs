/*
 * Holds one transaction line of a batch: merchant, dates, amounts, card and check details,
 * chargeback data and processor reference fields. Two computed flags classify the line; they are
 * marked JsonIgnore, so they are recalculated from the stored fields and never serialized.
 */
using PRIVETEC.Shared.Contracts.Database;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs;

public class BatchTransactionModel : IDbObject
{
    public Guid? PublicId { get; set; }

    public string? Merchant { get; set; }
    public string? MerchantId { get; set; }

    public DateTime? PaymentDate { get; set; } = null;
    public DateTime? TransactionDate { get; set; } = null;

    public decimal? Amount { get; set; } = null;
    public decimal? SurchargeAmount { get; set; } = null;
    public decimal? ConvenienceAmount { get; set; } = null;

    public string? CardType { get; set; }

    public string? ChargeType { get; set; }
    public string? ChargeTypeDescription { get; set; }

    public string? CardPlan { get; set; }
    public string? CardNumber { get; set; }
    public string? CheckNumber { get; set; }

    public string? ChargebackControlNumber { get; set; }
    public string? ChargebackReasonCode { get; set; }
    public string? ChargebackReasonDescription { get; set; }
    public string? CBACQReferenceId { get; set; }

    public string? ReferenceNumber { get; set; }
    public string? CardSchemeReference { get; set; }
    public string? RecordOfCharges { get; set; }
    public string? AuthorizationCode { get; set; }
    public string? CurrencyCode { get; set; }
    public string? MerchantReference { get; set; }
    public string? PurchaseId { get; set; }
    public string? CustomerCOD { get; set; }
    public string? TerminalId { get; set; }
    public string? EntityNumber { get; set; }
    public string? TRN_ACI { get; set; }
    public string? TRN_ARN { get; set; }

    /// <summary>
    /// Zero counts as a refund because the test is at most zero. A null Amount makes the lifted
    /// comparison false, so a line without an amount is never a refund.
    /// </summary>
    [JsonIgnore]
    public bool IsRefund => Amount <= 0m;

    /// <summary>
    /// One non-blank chargeback field is enough to mark the line, and whitespace-only values count
    /// as empty.
    /// </summary>
    [JsonIgnore]
    public bool IsChargeback => !string.IsNullOrWhiteSpace(ChargebackControlNumber) || !string.IsNullOrWhiteSpace(ChargebackReasonCode) || !string.IsNullOrWhiteSpace(ChargebackReasonDescription);
}
