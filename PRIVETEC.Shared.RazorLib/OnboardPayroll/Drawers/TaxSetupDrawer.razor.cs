/*
 * Presents company tax setup in a drawer that stays closed until a parent holding a component
 * reference calls OpenDrawer with a business id. The drawer body is wrapped in an
 * AuthorizationView for the supplied roles. TaxSetupComponent is emitted only while IsOpen is
 * true, so closing the drawer removes it and reopening builds it again with the latest
 * BusinessPId.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using System.Security.Claims;
using PRIVETEC.Shared.RazorLib.JsInterop;
using PRIVETEC.Shared.RazorLib.OnboardPayroll.CheckComponents;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using PRIVETEC.Shared.Users;
using Fluxor;
using PRIVETEC.Shared.Client.Store.Store.Users.LoggedInUserCase;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll.Drawers;

/// <summary>
/// TRole is the enum type of the roles that AuthorizationView checks.
/// </summary>
public class TaxSetupDrawer<TRole> : ComponentBase
    where TRole : Enum
{
    [Inject]
    private CompanyOnboardJsInterop CompanyOnboardJsInterop { get; set; } = null!;
    [Inject]
    private IState<LoggedInUserState> LoggedInUserState { get; set; } = null!;
    
    /// <summary>
    /// Forwarded unchanged to AuthorizationView as the roles allowed to see the drawer content.
    /// </summary>
    [Parameter, EditorRequired]
    public TRole[] OnboardingRoles { get; set; } = null!;

    private Guid? BusinessPId { get; set; }
    /// <summary>
    /// Bound to the LoadingOverlay rendered beside the drawer.
    /// </summary>
    private bool LoadOverlay { get; set; }
    private bool IsOpen { get; set; }

    /// <summary>
    /// Called from outside the component's own event handling, so the StateHasChanged call is
    /// needed to re-render with the drawer open. A null id is passed through as is.
    /// </summary>
    public void OpenDrawer(Guid? businessPId)
    {
        BusinessPId = businessPId;
        IsOpen = true;
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        // When the drawer closes itself, IsOpen is updated here. Because the callback targets this
        // component, the re-render drops the tax setup component.
        builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
        builder.AddComponentParameter(3, "HeaderContent", new RenderFragment(RenderHeader));
        builder.AddComponentParameter(4, "DrawerContent", new RenderFragment(RenderContent));
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(5);
        builder.AddComponentParameter(6, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private void RenderHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "w-100");
        builder.OpenComponent<MudText>(2);
        builder.AddComponentParameter(3, "Class", "fw-bold");
        builder.AddComponentParameter(4, "Typo", Typo.h5);
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Company Tax Setup")));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-column h-100");
        builder.OpenComponent<AuthorizationView<TRole>>(2);
        builder.AddComponentParameter(3, "Roles", OnboardingRoles);
        builder.AddComponentParameter(4, "AuthorizedContent", new RenderFragment(RenderAuthorizedContent));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderAuthorizedContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Class", "mb-12");
        builder.AddComponentParameter(2, "Typo", Typo.body1);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(text => text.AddContent(0,
            "Fill out the information below to complete all Federal and State level " +
            "tax requirements to ensure we can accurately file tax reports.")));
        builder.CloseComponent();

        // The introductory text shows even when closed. The tax component is built only while the
        // drawer is open.
        if (!IsOpen)
            return;

        builder.OpenComponent<TaxSetupComponent>(4);
        // Takes the logged-in user from the store at render time. This drawer always marks the
        // setup as third-party.
        builder.AddComponentParameter(5, "LoggedInUser", LoggedInUserState.Value.LoggedInUser);
        builder.AddComponentParameter(6, "BusinessPId", BusinessPId);
        builder.AddComponentParameter(7, "IsThirdParty", true);
        builder.CloseComponent();
    }
}
