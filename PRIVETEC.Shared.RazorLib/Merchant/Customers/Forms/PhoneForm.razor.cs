/*
 * Renders a phone-number edit form: a wrapper component receives the phone object, the submit and
 * cancel callbacks and a validation result, and wraps one masked, required telephone text field.
 * Edits are written straight into the passed-in Phone object, so the caller's instance changes
 * before any submit happens.
 */
using PRIVETEC.Shared.Phone;
using PRIVETEC.Shared.RazorLib.Controls;
using FluentValidation.Results;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms;

public class PhoneForm : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ContactInfoFormWrapper<IDbPhoneNumber>>(0);
        builder.AddComponentParameter(1, "ValidationResult", ValidationResult);
        builder.AddComponentParameter(2, "OnSubmitAsync", OnSubmitAsync);
        builder.AddComponentParameter(3, "OnCancel", OnCancel);
        builder.AddComponentParameter(4, "Value", Phone);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<TextField>(6);
            content.AddComponentParameter(7, "Label", "Phone Number");
            content.AddComponentParameter(8, "FieldType", (InputType?)InputType.Telephone);
            content.AddComponentParameter(9, "Mask", (IMask)new PatternMask("000 000 0000"));
            content.AddComponentParameter(10, "IsRequired", true);
            content.AddComponentParameter(11, "AutoFocus", true);
            content.AddComponentParameter(12, "Value", Phone.Phone);
            // The callback is created with this component as receiver, so each edit re-renders it.
            // That re-render recomputes ValidationResult against the new value.
            content.AddComponentParameter(13, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => Phone.Phone = value));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    [Parameter, EditorRequired]
    public IDbPhoneNumber Phone { get; set; } = null!;

    [Parameter, EditorRequired]
    public Func<IDbPhoneNumber, Task> OnSubmitAsync { get; set; } = null!;

    [Parameter, EditorRequired]
    public Action<IDbPhoneNumber> OnCancel { get; set; } = null!;

    /// <summary>
    /// A new validator runs on every read, and BuildRenderTree reads it once per render; nothing is
    /// cached, so the result passed to the wrapper reflects the Phone value at that render.
    /// </summary>
    private ValidationResult ValidationResult => new PhoneNumberValidator().Validate(Phone);
}
