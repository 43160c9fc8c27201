/*
 * Exposes a FluentValidation result; unrelated to the DataAnnotations interface of the same name.
 */
using FluentValidation.Results;

namespace PRIVETEC.Shared.Contracts.Validation;

public interface IValidatableObject
{
    ValidationResult ValidationResult { get; }
}
