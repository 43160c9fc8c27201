// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using System.ComponentModel.DataAnnotations;
using PRIVETEC.Shared.Models;

namespace PortalApi;

/// <summary>
/// Turns the rules the shared models carry (data annotations and FluentValidation validators) into the
/// InputErrors of an HttpError.
/// </summary>
public static class Checks
{
    public static List<InputError> Annotations(object? model)
    {
        if (model is null)
            return [new InputError("The request has no body")];
        var results = new List<ValidationResult>();
        Validator.TryValidateObject(model, new ValidationContext(model), results, validateAllProperties: true);
        return results
            .Select(r => new InputError(r.MemberNames.FirstOrDefault() ?? string.Empty, r.ErrorMessage ?? "Invalid value"))
            .ToList();
    }

    public static List<InputError> Fluent(FluentValidation.Results.ValidationResult result, string? parent = null) =>
        result.Errors
            .Select(e => parent is null
                ? new InputError(e.PropertyName, e.ErrorMessage)
                : new InputError([parent], e.PropertyName, e.ErrorMessage))
            .ToList();
}
