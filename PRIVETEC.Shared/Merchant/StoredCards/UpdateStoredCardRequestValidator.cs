using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PRIVETEC.Shared.Merchant.Cardholder;
using FluentValidation;

namespace PRIVETEC.Shared.Merchant.StoredCards;

/// <summary>
/// UpdateStoredCardRequestValidator
/// Provides validation rules for updating stored cards.
/// </summary>
public class UpdateStoredCardRequestValidator : AbstractValidator<UpdateStoredCardRequest>
{
    /// <summary>
    /// Represents the error message returned when the expiration date is required but not provided.
    /// </summary>
    private const string EXPIRATION_DATE_REQUIRED = "Expiration Date is required";

    /// <summary>
    /// Error message indicating that the expiration date provided is invalid or earlier than today's date.
    /// Used in the validation of update stored card requests.
    /// </summary>
    private const string EXPIRATION_DATE_INVALID = "Expiration Date is invalid";

    /// <summary>
    /// UpdateStoredCardRequestValidator
    /// Provides validation rules for updating stored cards.
    /// </summary>
    public UpdateStoredCardRequestValidator()
    {
        // A null date also fails the next rule, because a null DateTime compares as false, so a
        // missing date gives two messages.
        RuleFor(x => x.ExpirationDate).NotNull().WithMessage(EXPIRATION_DATE_REQUIRED);

        // A date earlier today still passes because DateTime.Today is midnight, so the current day
        // counts as not expired.
        RuleFor(x => x.ExpirationDate)
            .Must(d => d >= DateTime.Today)
            .WithMessage(EXPIRATION_DATE_INVALID);

        // These three validators run on the whole request, so their rules apply to the same
        // object.
        Include(new CardholderNameValidator());
        Include(new CardholderEmailValidator());
        Include(new PRIVETEC.Shared.Addresses.ConvergeAddressValidator());
    }
    
    /// <summary>
    /// Delegate function which validates a single property of a given model against predefined validation rules.
    /// Returns a collection of error messages if the validation fails, otherwise returns an empty collection.
    /// </summary>
    /// <remarks>
    /// This function evaluates a specific property of the model, not the entire model, providing more targeted validation.
    /// Primarily used on a per-property basis to validate individual fields within a model during operations like form validation.
    /// </remarks>
    /// <example>
    /// A commonly used scenario involves validating user input in web forms, ensuring specific input fields meet business rules.
    /// </example>
    public Func<UpdateStoredCardRequest, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        // Field-level checks run the expiration rule and the included validators' rules for the
        // named property.
        var result = await ValidateAsync(
            ValidationContext<UpdateStoredCardRequest>.CreateWithOptions(model, x =>
                x.IncludeProperties(propertyName)));
        return result.IsValid ? [] : result.Errors.Select(e => e.ErrorMessage);
    };
}
