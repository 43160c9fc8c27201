/*
 * Holds transaction search filters: terminal, customer, transaction ID, last four card digits,
 * amount range, cardholder name, card type and brand, and a date range. The request validates
 * itself with a validator it owns. Copy duplicates the filters so a caller can change a search
 * without altering the original.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Cardholder;
using PRIVETEC.Shared.Merchant.Sale;
using PRIVETEC.Shared.Enums;
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Transactions;

public class QueryTransactionsRequest : ICardholderName, IValidatable, IHasValidator<QueryTransactionsRequestValidator>
{
    // Account
    public Guid? TerminalPId { get; set; }

    // Customer
    public Guid? CustomerPId { get; set; }

    // Transaction
    public string? TransactionId { get; set; }
    public string? CardLast4 { get; set; }
    public decimal? MinAmount { get; set; }
    public decimal? MaxAmount { get; set; }

    // Cardholder
    public string? FirstName { get; set; }
    public string? LastName { get; set; }

    // Card
    public CardType? CardType { get; set; }
    public CardBrand? CardBrand { get; set; }

    public DateOnly? SearchStartDate { get; set; }
    /// <summary>
    /// Set from the local DateTime.Today when the request is constructed, so an object kept past
    /// midnight keeps the earlier date. SearchStartDate has no default.
    /// </summary>
    public DateOnly? SearchEndDate { get; set; } = DateTime.Today.ToDateOnly();

    [JsonIgnore]
    public FluentValidation.Results.ValidationResult ValidationResult => Validator.Validate(this);

    /// <summary>
    /// Defaults to true, and Copy carries the value over.
    /// </summary>
    public bool SetTimezoneUtc { get; set; } = true;
    
    /// <summary>
    /// Each settable property is copied one by one. The new object builds its own Validator through
    /// the property initializer rather than sharing this one.
    /// </summary>
    public QueryTransactionsRequest Copy()
    {
        return new QueryTransactionsRequest()
        {
            TerminalPId = TerminalPId,
            CustomerPId = CustomerPId,
            TransactionId = TransactionId,
            CardLast4 = CardLast4,
            MinAmount = MinAmount,
            MaxAmount = MaxAmount,
            FirstName = FirstName,
            LastName = LastName,
            CardType = CardType,
            CardBrand = CardBrand,
            SearchStartDate = SearchStartDate,
            SearchEndDate = SearchEndDate,
            SetTimezoneUtc = SetTimezoneUtc
        };
    }
    
    [JsonIgnore]
    public QueryTransactionsRequestValidator Validator { get; } = new ();
}
