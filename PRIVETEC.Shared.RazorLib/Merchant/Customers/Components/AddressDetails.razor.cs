/*
 * Displays one address as a contact-info entry, with its first two address lines as body text
 * inside ContactInfoDetailsWrapper. The wrapper receives the parent's set-primary, edit-toggle and
 * remove callbacks unchanged. The address is validated on every render and the result is passed
 * along. The wrapper's buttons are disabled when the signed-in user is not in the DeleteCustomer
 * role.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;

public class AddressDetails : ComponentBase
{
    [CascadingParameter]
    public AuthenticationState AuthState { get; set; }
    
    [Parameter, EditorRequired] 
    public IDbAddress Address { get; set; }

	[Parameter, EditorRequired]
	public Func<IDbAddress, Task> OnSetPrimaryAsync { get; set; }
	
	[Parameter, EditorRequired]
	public Func<IDbAddress, Task> OnRemoveAsync { get; set; }

    [Parameter, EditorRequired]
    public Action<IDbAddress> OnToggleEditMode { get; set; }
  
    /// <summary>
    /// True when the user is not in the DeleteCustomer role; it is passed to the wrapper as
    /// DisableButtons. It reads User from the cascaded AuthState on each render.
    /// </summary>
    private bool HasRequiredRoles =>  !AuthState.User.IsInRole(AuthRole.DeleteCustomer);

	/// <summary>
	/// A new AddressValidator runs each time this is read, once per render, so the result always
	/// reflects the current Address.
	/// </summary>
	private FluentValidation.Results.ValidationResult ValidationResult => new AddressValidator().Validate(Address);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ContactInfoDetailsWrapper<IDbAddress>>(0);
        builder.AddComponentParameter(1, "ValidationResult", ValidationResult);
        builder.AddComponentParameter(2, "OnSetPrimaryAsync", OnSetPrimaryAsync);
        builder.AddComponentParameter(3, "OnToggleEditMode", OnToggleEditMode);
        builder.AddComponentParameter(4, "OnRemoveAsync", OnRemoveAsync);
        builder.AddComponentParameter(5, "DisableButtons", HasRequiredRoles);
        builder.AddComponentParameter(6, "Value", Address);
        builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudText>(8);
            content.AddComponentParameter(9, "Typo", Typo.body2);
            content.AddComponentParameter(10, "ChildContent", (RenderFragment)(lines =>
            {
                lines.OpenElement(11, "div");
                // Address is cast to IAddress to reach the line properties; each line sits in its
                // own div so the two lines render stacked.
                lines.AddContent(12, ((IAddress)Address).AddressLine1);
                lines.CloseElement();
                lines.OpenElement(14, "div");
                lines.AddContent(15, ((IAddress)Address).AddressLine2);
                lines.CloseElement();
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
