/*
 * Describes a card preauthorization request. It implements the sale, cardholder, address and
 * description interfaces whose validators PreauthorizeRequestValidator chains, so the same rules
 * serve both flows. Card data can come from StoredCardPId or from Token. Validation runs through
 * the request's own validator instance.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;

namespace PRIVETEC.Shared.Merchant.Preauth;

public class PreauthorizeRequest :
    Sale.ISaleRequest,
    Cardholder.ICardholderName,
    Cardholder.ICardholderEmail,
    Addresses.IAddress,
    IValidatable,
    Sale.ISaleDescription,
    IHasValidator<PreauthorizeRequestValidator>,
    Sale.IVariableTransaction
{
    public Guid? TerminalPId { get; set; }
    /// <summary>
    /// use this if you have a stored card
    /// </summary>
    public Guid? StoredCardPId { get; set; }

    public string? Token { get; set; } = null!;

    /// <summary>
    /// The sale amount
    /// </summary>
    public decimal? Amount { get; set; }
    public decimal? SalesTax { get; set; }
    public string? InvoiceNumber { get; set; }
    public string? Description { get; set; }
    public string Email { get; set; } = null!;
    public string FirstName { get; set; } = null!;
    public string LastName { get; set; } = null!;
    public string? Street1 { get; set; }
    public string? Street2 { get; set; }
    public string? City { get; set; }
    public string? Zipcode { get; set; }
    public USState? State { get; set; }
    public Country? Country { get; set; } 

    /// <summary>
    /// Every read runs a full validation again, and JsonIgnore keeps both the result and the
    /// validator out of JSON.
    /// </summary>
    [JsonIgnore]
    public FluentValidation.Results.ValidationResult ValidationResult => Validator.Validate(this);

    /// <summary>
    /// Starts as CCAuthOnly, which marks the request as an authorization; callers can replace the
    /// value because it has a setter.
    /// </summary>
    public TransactionType? TransactionType { get; set; } = Enums.Converge.TransactionType.CCAuthOnly;

    [JsonIgnore]
    public PreauthorizeRequestValidator Validator { get; } = new PreauthorizeRequestValidator();
}
