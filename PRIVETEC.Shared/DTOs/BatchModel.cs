/*
 * Holds one batch of payment transactions with its funding, settlement and store details. It
 * derives refund and chargeback flags from Transactions on every read, so the list must be
 * assigned before any flag is read, because a null list makes Any throw.
 */
using PRIVETEC.Shared.Enums.Garridex;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs;

public class BatchModel
{
    public Guid? PublicId { get; set; }
    public Guid? BusinessId { get; set; }

    public string? PaymentReference { get; set; }
    public decimal? FundingAmount { get; set; }
    public DateTime? PaymentDate { get; set; }
    public DateTime? SettlementDate { get; set; }
    public string? SettlementMethod { get; set; }

    public string? BatchReference { get; set; }
    public BatchType BatchType { get; set; }
    public string? CustomerBatchReference { get; set; }

    public string? CustomerName { get; set; }
    public string? StoreNumber { get; set; }
    public string? Chain { get; set; }

    public string? ElavonMID { get; set; }
    public string? MID { get; set; }

    public decimal? BatchAmount { get; set; }

    public List<BatchTransactionModel> Transactions { get; set; }
    /// <summary>
    /// This flag is serialized, unlike the two flags below. It counts only strictly negative
    /// amounts, so a zero-amount line makes HasRefund true but leaves this false.
    /// </summary>
    public bool ContainsRefund => Transactions.Any(x => x.Amount < 0m);
    [JsonIgnore] public bool HasRefund => Transactions.Any(x => x.IsRefund);
    [JsonIgnore] public bool HasChargeback => Transactions.Any(x => x.IsChargeback);
}
