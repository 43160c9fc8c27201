/*
 * Validates a preauthorization completion request with FluentValidation. ValidateValue runs only
 * the rules of one named property and returns just their messages.
 */
using FluentValidation;

namespace PRIVETEC.Shared.Merchant.Preauth;

public class PreauthCompleteRequestValidator : AbstractValidator<PreauthCompleteRequest>
{
    /// <summary>
    /// Under the default cascade, both Amount rules run. With PreauthAmount 100, an Amount of 150
    /// fails only the second rule, and an Amount of 0 fails only the first.
    /// </summary>
    public PreauthCompleteRequestValidator()
    {
        // Both amount checks sit on the Amount property; the second reads the whole object
        // to compare against PreauthAmount.
        RuleFor(x => x.Amount)
            .Must(amount => amount > 0)
            .WithMessage("Amount must be greater than 0")
            .Must((x, amount) => amount <= x.PreauthAmount)
            .WithMessage("Amount cannot be greater than the preauthorized amount");

        RuleFor(x => x.ShipmentOption)
            .NotNull()
            .WithMessage("Shipment Option is required");
    }

    /// <summary>
    /// IncludeProperties limits the run to the rules of propertyName. A valid result yields an
    /// empty array.
    /// </summary>
    public Func<PreauthCompleteRequest, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(ValidationContext<PreauthCompleteRequest>.CreateWithOptions(model, x => x.IncludeProperties(propertyName)));
        if (result.IsValid)
            return Array.Empty<string>();
        return result.Errors.Select(e => e.ErrorMessage);
    };
}
