/*
 * Renders an add-style button whose state depends on the cascaded user's UpdateCustomer role.
 * Users with the role get an enabled button that calls ButtonAction. Other users get the same
 * button, disabled, inside an AuthorizationToolTip for that role.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;

public class PanelButton : ComponentBase
{
    [CascadingParameter]
    public AuthenticationState AuthState { get; set; } = null!;

    [Parameter, EditorRequired]
    public Action ButtonAction { get; set; } = null!;
    [Parameter, EditorRequired]
    public string ButtonText { get; set; } = string.Empty;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The return after this branch keeps the tooltip branch from also rendering. The two
        // branches use separate sequence ranges (0–7 and 8–19).
        if (AuthState.User.IsInRole(AuthRole.UpdateCustomer))
        {
            builder.OpenComponent<MudButton>(0);
            builder.AddComponentParameter(1, "StartIcon", Icons.Material.Filled.Add);
            // ButtonAction is wrapped in an EventCallback whose receiver is this PanelButton, not
            // the component that supplied the action.
            builder.AddComponentParameter(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ButtonAction));
            builder.AddComponentParameter(3, "Variant", Variant.Text);
            builder.AddComponentParameter(4, "Color", Color.Info);
            builder.AddComponentParameter(5, "Size", Size.Small);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(7, ButtonText)));
            builder.CloseComponent();
            return;
        }

        // The disabled button has no OnClick, so without the role the click does nothing.
        // Placement.Start puts the tooltip at the button's start side.
        builder.OpenComponent<AuthorizationToolTip<AuthRole>>(8);
        builder.AddComponentParameter(9, "Role", AuthRole.UpdateCustomer);
        builder.AddComponentParameter(10, "Placement", (Placement?)Placement.Start);
        builder.AddComponentParameter(11, "ChildContent", (RenderFragment)(tooltipBuilder =>
        {
            tooltipBuilder.OpenComponent<MudButton>(12);
            tooltipBuilder.AddComponentParameter(13, "StartIcon", Icons.Material.Filled.Add);
            tooltipBuilder.AddComponentParameter(14, "Variant", Variant.Text);
            tooltipBuilder.AddComponentParameter(15, "Color", Color.Info);
            tooltipBuilder.AddComponentParameter(16, "Size", Size.Small);
            tooltipBuilder.AddComponentParameter(17, "Disabled", true);
            tooltipBuilder.AddAttribute(18, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(19, ButtonText)));
            tooltipBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
