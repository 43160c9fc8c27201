/*
 * Builds and validates a card sale request. Extension methods fill an existing request from a
 * stored card, a lightbox token request or another ISaleRequest, and each copies only its own
 * subset of fields. Every request owns one validator instance, and ValidationResult reruns it on
 * each read. That validator pairs a description length limit with shared sale, cardholder name,
 * email and address rules applied to the same object. ValidateValue narrows the results to a
 * single field for form checks.
 */
using System.Text.Json.Serialization;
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

public class CreditCardSaleRequest : IAddress, ICardholderName, ICardholderEmail, ISaleRequest, IValidatable, ISaleDescription, IHasValidator<CreditCardSaleRequestValidator>, IVariableTransaction
{
    public Guid? TerminalPId { get; set; }
    public Guid? StoredCardPId { get; set; }
    public string? Token { get; set; }

    public string? InvoiceNumber { get; set; }
    public decimal? Amount { get; set; }

    public decimal? SalesTax { get; set; }
    public string? Description { get; set; }
    
    public string? Email { get; set; }
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    public string? Street1 { get; set; }
    public string? Street2 { get; set; }
    public string? City { get; set; }
    public string? Zipcode { get; set; }
    public USState? State { get; set; }

    [JsonIgnore]
    public FluentValidation.Results.ValidationResult ValidationResult => Validator.Validate(this);

    /// <summary>
    /// These defaults are a credit card sale in the US. FromStoredCard and FromLightboxTokenRequest
    /// overwrite Country, and they can set it to null.
    /// </summary>
    public TransactionType? TransactionType { get; set; } = Enums.Converge.TransactionType.CCSale;
    public Country? Country { get; set; } = Enums.Country.US;
    
    [JsonIgnore]
    public CreditCardSaleRequestValidator Validator { get; } = new CreditCardSaleRequestValidator();
}

public static class CreditCardSaleRequestExtensions
{
    /// <summary>
    /// Copies the stored card's ID, terminal and cardholder details. When Address is null, every
    /// address field, including Country, becomes null. Token, invoice, amounts and description keep
    /// their previous values.
    /// </summary>
    public static void FromStoredCard(this CreditCardSaleRequest request, StoredCard storedCard) 
    {
        request.StoredCardPId = storedCard.PublicId;
        request.TerminalPId = storedCard.TerminalPId;
        
        request.Email = storedCard.Email;
        request.FirstName = storedCard.FirstName;
        request.LastName = storedCard.LastName;
        request.Street1 = storedCard.Address?.Street1;
        request.Street2 = storedCard.Address?.Street2;
        request.City = storedCard.Address?.City;
        request.Zipcode = storedCard.Address?.Zipcode;
        request.State = storedCard.Address?.State;
        request.Country = storedCard.Address?.Country;
    }
    
    /// <summary>
    /// Copies terminal, cardholder, address and description fields. StoredCardPId, Token, invoice
    /// and amounts are left unchanged; FromSaleRequest is the method that sets the money fields.
    /// </summary>
    public static void FromLightboxTokenRequest(this CreditCardSaleRequest request, LightboxTokenRequest lightboxTokenRequest)
    {
        request.TerminalPId = lightboxTokenRequest.TerminalPId;

        request.Email = lightboxTokenRequest.Email;
        request.FirstName = lightboxTokenRequest.FirstName;
        request.LastName = lightboxTokenRequest.LastName;
        request.Street1 = lightboxTokenRequest.Street1;
        request.Street2 = lightboxTokenRequest.Street2;
        request.City = lightboxTokenRequest.City;
        request.Zipcode = lightboxTokenRequest.Zipcode;
        request.State = lightboxTokenRequest.State;
        request.Country = lightboxTokenRequest.Country;
        request.Description = lightboxTokenRequest.Description;
    }

    /// <summary>
    /// Overwrites only invoice, sales tax and amount, copying nulls as well. Terminal, card and
    /// cardholder fields stay intact.
    /// </summary>
    public static void FromSaleRequest(this CreditCardSaleRequest currentRequest, ISaleRequest updatedRequest)
    {
        currentRequest.InvoiceNumber = updatedRequest.InvoiceNumber;
        currentRequest.SalesTax = updatedRequest.SalesTax;
        currentRequest.Amount = updatedRequest.Amount;
    }
}

public class CreditCardSaleRequestValidator : AbstractValidator<CreditCardSaleRequest>
{
    public const int DESCRIPTION_MAX_LENGTH = 256;
    
    public CreditCardSaleRequestValidator()
    {
        RuleFor(x => x.Description).MaximumLength(DESCRIPTION_MAX_LENGTH)
            .WithMessage($"Description cannot exceed {DESCRIPTION_MAX_LENGTH} characters");
        
        // Applies the shared validators to this same object, so a request must pass the sale,
        // cardholder name, email and address rules as well as the description limit.
        RuleFor(x => x).SetValidator(new SaleRequestValidator());
        RuleFor(x => x).SetValidator(new CardholderNameValidator());
        RuleFor(x => x).SetValidator(new CardholderEmailValidator());
        RuleFor(x => x).SetValidator(new ConvergeAddressValidator());
    }
    
    public Func<CreditCardSaleRequest, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        // Used as a per-field form check; the whole request is validated, so rules on the whole
        // object run, and only errors for the named field are returned.
        ValidationResult result = await ValidateAsync((CreditCardSaleRequest)model);
        // The whole request is validated and the errors are then filtered by exact PropertyName.
        // For example, "Description" returns only description messages. An invalid request with no
        // errors on the named field still gives an empty sequence.
        return result.IsValid
            ? Array.Empty<string>()
            : result.Errors.Where(e => e.PropertyName == propertyName).Select(e => e.ErrorMessage);
    };
}
