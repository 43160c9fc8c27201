/*
 * Requires an IPhoneNumber's Phone to be non-empty and at most 50 characters, using
 * FluentValidation. ValidateValue checks only the named property and returns the error messages,
 * or an empty sequence when it is valid.
 */
using FluentValidation;

namespace PRIVETEC.Shared.Phone
{
    public class PhoneNumberValidator : AbstractValidator<IPhoneNumber>
    {
        private const int PHONE_MAX_LENGTH = 50;

        public PhoneNumberValidator()
        {
            RuleFor(x => x.Phone)
                .NotEmpty()
                .WithMessage("Phone is required")
                .MaximumLength(PHONE_MAX_LENGTH)
                .WithMessage($"Phone cannot exceed {PHONE_MAX_LENGTH} characters");
        }
        
        /// <summary>
        /// Takes IPhoneNumber directly, so unlike the object-typed validators here no cast can
        /// fail.
        /// </summary>
        public Func<IPhoneNumber, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(
                ValidationContext<IPhoneNumber>.CreateWithOptions(model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid) return [];
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
