/*
 * Takes a validation result, an async submit handler and button text.
 */
using FluentValidation.Results;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Shared.Components;

public partial class SubmitFormButton : ComponentBase
{
    /// <summary>
    /// FluentValidation's IsValid is true exactly when Errors is empty.
    /// </summary>
    [Parameter]
    [EditorRequired]
    public ValidationResult ValidationResult { get; set; }
    
    [Parameter]
    [EditorRequired]
    public Func<Task> OnSubmitAsync { get; set; }

    [Parameter]
    [EditorRequired]
    public string ButtonText { get; set; }
}
