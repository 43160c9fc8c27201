/*
 * Shows one saved email address as a link through ContactInfoDetailsWrapper, which receives the
 * parent's make-primary, edit-toggle and remove callbacks unchanged. The address's validation
 * result is also passed to the wrapper. The wrapper's buttons are disabled when the cascaded user
 * lacks the UpdateCustomer role.
 */
using PRIVETEC.Shared.Email;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Utilities;
using FluentValidation.Results;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;

public class EmailDetails : ComponentBase
{
    [CascadingParameter]
    public AuthenticationState AuthState { get; set; } = null!;

    [Parameter, EditorRequired]
    public IDbEmailAddress Email { get; set; } = null!;
    [Parameter, EditorRequired]
    public Func<IDbEmailAddress, Task> OnSetPrimaryAsync { get; set; } = null!;
    [Parameter, EditorRequired]
    public Func<IDbEmailAddress, Task> OnRemoveAsync { get; set; } = null!;
    [Parameter, EditorRequired]
    public Action<IDbEmailAddress> OnToggleEditMode { get; set; } = null!;

    /// <summary>
    /// True when the user is NOT in the UpdateCustomer role; it is passed as DisableButtons, so
    /// true means the buttons are disabled.
    /// </summary>
    private bool HasRequiredRoles => !AuthState.User.IsInRole(AuthRole.UpdateCustomer);
    /// <summary>
    /// A new EmailAddressValidator runs on every access, so each render validates the current Email
    /// again.
    /// </summary>
    private ValidationResult ValidationResult => new EmailAddressValidator().Validate(Email);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ContactInfoDetailsWrapper<IDbEmailAddress>>(0);
        builder.AddComponentParameter(1, "ValidationResult", ValidationResult);
        builder.AddComponentParameter(2, "OnSetPrimaryAsync", OnSetPrimaryAsync);
        builder.AddComponentParameter(3, "OnToggleEditMode", OnToggleEditMode);
        builder.AddComponentParameter(4, "OnRemoveAsync", OnRemoveAsync);
        builder.AddComponentParameter(5, "DisableButtons", HasRequiredRoles);
        builder.AddComponentParameter(6, "Value", Email);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(contentBuilder =>
        {
            contentBuilder.OpenComponent<MudLink>(8);
            // The link target comes from LinkUtilities.MailTo on the address, while the visible
            // text is the raw address.
            contentBuilder.AddComponentParameter(9, "Href", LinkUtilities.MailTo(Email.Email));
            contentBuilder.AddComponentParameter(10, "Color", Color.Info);
            contentBuilder.AddComponentParameter(11, "Typo", Typo.body2);
            contentBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(linkBuilder => linkBuilder.AddContent(13, Email.Email)));
            contentBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
