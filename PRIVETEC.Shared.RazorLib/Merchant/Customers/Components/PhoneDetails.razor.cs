/*
 * Shows one saved phone number as a tel link through ContactInfoDetailsWrapper, in the same way
 * EmailDetails handles addresses. It passes the parent's make-primary, edit-toggle and remove
 * callbacks through unchanged. Buttons are disabled for users without the UpdateCustomer role.
 */
using PRIVETEC.Shared.Phone;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Utilities;
using FluentValidation.Results;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;

public class PhoneDetails : ComponentBase
{
    [CascadingParameter]
    public AuthenticationState AuthState { get; set; } = null!;

    [Parameter, EditorRequired]
    public IDbPhoneNumber Phone { get; set; } = null!;
    [Parameter, EditorRequired]
    public Func<IDbPhoneNumber, Task> OnSetPrimaryAsync { get; set; } = null!;
    [Parameter, EditorRequired]
    public Func<IDbPhoneNumber, Task> OnRemoveAsync { get; set; } = null!;
    [Parameter, EditorRequired]
    public Action<IDbPhoneNumber> OnToggleEditMode { get; set; } = null!;

    /// <summary>
    /// True when the user lacks the UpdateCustomer role, and passed as DisableButtons, so true
    /// disables the wrapper's buttons.
    /// </summary>
    private bool HasRequiredRoles => !AuthState.User.IsInRole(AuthRole.UpdateCustomer);
    /// <summary>
    /// A new PhoneNumberValidator runs on every access, so the result follows the current Phone at
    /// each render.
    /// </summary>
    private ValidationResult ValidationResult => new PhoneNumberValidator().Validate(Phone);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ContactInfoDetailsWrapper<IDbPhoneNumber>>(0);
        builder.AddComponentParameter(1, "ValidationResult", ValidationResult);
        builder.AddComponentParameter(2, "OnSetPrimaryAsync", OnSetPrimaryAsync);
        builder.AddComponentParameter(3, "OnToggleEditMode", OnToggleEditMode);
        builder.AddComponentParameter(4, "OnRemoveAsync", OnRemoveAsync);
        builder.AddComponentParameter(5, "DisableButtons", HasRequiredRoles);
        builder.AddComponentParameter(6, "Value", Phone);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(contentBuilder =>
        {
            contentBuilder.OpenComponent<MudLink>(8);
            // The href comes from LinkUtilities.Tel on the number, while the visible text is the
            // raw Phone value.
            contentBuilder.AddComponentParameter(9, "Href", LinkUtilities.Tel(Phone.Phone));
            contentBuilder.AddComponentParameter(10, "Color", Color.Info);
            contentBuilder.AddComponentParameter(11, "Typo", Typo.body2);
            contentBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(linkBuilder => linkBuilder.AddContent(13, Phone.Phone)));
            contentBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
