/*
 * Pairs a success flag with DataAnnotations results; both are read-only after construction, and
 * the parameterless form means failure with an empty list.
 */
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.Models;

public class CustomValidationResult
{
    public bool Succeeded { get; }
    public List<ValidationResult> Results { get; }

    public CustomValidationResult()
    {
        Succeeded = false;
        Results = [];
    }

    public CustomValidationResult(bool succeeded, List<ValidationResult> results)
    {
        Succeeded = succeeded;
        Results = results;
    }
}
