/*
 * Holds one card transaction record, implementing ITransaction with settable result, amount,
 * cardholder, address, card and timing fields. Its display helpers are marked JsonIgnore, so they
 * are computed on each read and left out of JSON. Amount is derived from the two stored money
 * fields rather than stored itself.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;

namespace PRIVETEC.Shared.Merchant.Transactions;

public class ConvergeTransaction : ITransaction
{
    public string? ResultMessage { get; set; }
    public string? TransactionId { get; set; }
    public string? InvoiceNumber { get; set; }
    public string? AvsResponse { get; set; }
    public string? CvvResponse { get; set; }

    public decimal TotalAmount { get; set; }
    public decimal SalesTax { get; set; }
    public string? Description { get; set; }

    public string? Email { get; set; }
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    public string? Street1 { get; set; }
    public string? Street2 { get; set; }
    public string? City { get; set; }
    public string? Zipcode { get; set; }
    public USState? State { get; set; }
    public Country? Country { get; set; }

    public TransactionType? TransactionType { get; set; }
    public TransactionStatus? TransactionStatus { get; set; }
    public CardType? CardType { get; set; }
    public CardBrand? CardBrand { get; set; }
    public DateTime? CardExpiration { get; set; }
    public bool IsVoidable { get; set; }

    [JsonIgnore]
    public string FullName => $"{FirstName} {LastName}";
    [JsonIgnore]
    public string AddressLine1 => $"{Street1} {Street2}";
    [JsonIgnore]
    public string AddressLine2 => $"{City}, {State}, {Zipcode}, {Country}";
    
    public string? MaskedCardNumber { get; set; }
    public DateTime? TransactionTime { get; set; }
    public DateTime? TransactionTimeUtc { get; set; }
    [JsonIgnore]
    public DateTime? LocalTransactionTime => TransactionTimeUtc?.ToLocalTime();
    [JsonIgnore]
    public decimal Amount => TotalAmount - SalesTax;
}
