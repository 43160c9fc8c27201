/*
 * Defines the shared shape of a card transaction: result, identifiers, amounts, cardholder and
 * address, card details and timing. Implementers store the settable fields and supply a read-only
 * Amount. The interface adds default display members that are excluded from both XML and JSON
 * serialization. TransactionExtensions reads ResultMessage through this interface to derive an
 * approval status.
 */
using System.Text.Json.Serialization;
using System.Xml.Serialization;
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Merchant.Cardholder;
using PRIVETEC.Shared.Merchant.Lightbox;
using PRIVETEC.Shared.Merchant.Sale;
using PRIVETEC.Shared.Merchant.StoredCards;
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Transactions;

public interface ITransaction
{
    string? ResultMessage { get; set; }
    string? TransactionId { get; set; }
    string? InvoiceNumber { get; set; }
    string? Description { get; set; }

    string? AvsResponse { get; set; }
    string? CvvResponse { get; set; }

    decimal TotalAmount { get; set; }
    /// <summary>
    /// Read-only, so each implementer computes it; ConvergeTransaction uses TotalAmount minus
    /// SalesTax.
    /// </summary>
    decimal Amount { get; }
    decimal SalesTax { get; set; }

    string? Email { get; set; }
    string? FirstName { get; set; }
    string? LastName { get; set; }
    string? Street1 { get; set; }
    string? Street2 { get; set; }
    string? City { get; set; }
    string? Zipcode { get; set; }
    USState? State { get; set; }
    Country? Country { get; set; }

    TransactionType? TransactionType { get; set; }
    TransactionStatus? TransactionStatus { get; set; }
    CardType? CardType { get; set; }
    CardBrand? CardBrand { get; set; }
    string? MaskedCardNumber { get; set; }
    DateTime? TransactionTime { get; set; }
    DateTime? TransactionTimeUtc { get; set; }
    DateTime? CardExpiration { get; set; }

    bool IsVoidable { get; set; }

    /// <summary>
    /// These default members are reached through an ITransaction reference; a class can also
    /// declare its own public versions.
    /// </summary>
    [XmlIgnore]
    [JsonIgnore]
    public string FullName => $"{FirstName} {LastName}";
    [XmlIgnore]
    [JsonIgnore]
    public string AddressLine1 => $"{Street1} {Street2}";
    [XmlIgnore]
    [JsonIgnore]
    public string AddressLine2 => $"{City}, {State}, {Zipcode}, {Country}";
    /// <summary>
    /// A null TransactionTimeUtc gives null even when TransactionTime holds a value.
    /// </summary>
    [XmlIgnore]
    [JsonIgnore]
    public DateTime? LocalTransactionTime => TransactionTimeUtc?.ToLocalTime();
}
