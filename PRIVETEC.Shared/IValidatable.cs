/*
 * Interfaces for objects exposing a validation result and a validator; the new() constraint lets
 * generic code construct the validator.
 */
using FluentValidation;
using FluentValidation.Results;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared;

public interface IValidatable { [JsonIgnore] ValidationResult ValidationResult { get; } }

public interface IHasValidator<TObjectValidator> where TObjectValidator : IValidator, new() { [JsonIgnore] TObjectValidator Validator { get; } }
