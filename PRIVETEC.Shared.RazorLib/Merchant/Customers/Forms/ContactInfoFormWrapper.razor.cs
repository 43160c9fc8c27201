/*
 * Wraps form content in a generic component whose submit and cancel actions hand the bound Value
 * back to parent callbacks, with submit disabled while the parent's validation result is invalid.
 */
using MudBlazor;
using Microsoft.AspNetCore.Components;
using FluentValidation.Results;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms;

public partial class ContactInfoFormWrapper<TValue> : ComponentBase
{

    [Parameter, EditorRequired]
    public RenderFragment ChildContent { get; set; } = null!;

    [Parameter, EditorRequired]
    public ValidationResult ValidationResult { get; set; } = null!;

    [Parameter, EditorRequired]
    public Func<TValue, Task> OnSubmitAsync { get; set; } = null!;

    [Parameter, EditorRequired]
    public Action<TValue> OnCancel { get; set; } = null!;

    [Parameter, EditorRequired]
    public TValue Value { get; set; } = default!;

    /// <summary>
    /// Read on each render, so it follows the latest ValidationResult the parent passes in.
    /// </summary>
    private bool SubmitDisabled =>
        !ValidationResult.IsValid;

    private async Task Submit()
    {
        await OnSubmitAsync.Invoke(Value);
    }

    private void Cancel()
    {
        OnCancel.Invoke(Value);
    }
}
