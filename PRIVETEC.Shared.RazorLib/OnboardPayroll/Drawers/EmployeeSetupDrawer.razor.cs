/*
 * Presents EmployeeSetupComponent inside a drawer with an "Employee Setup" header and an
 * explanatory paragraph. The body is visible only when AuthorizationView accepts the current user
 * for OnboardingRoles. The parent calls OpenDrawer with a business id, which is kept in
 * BusinessPId and forwarded to the inner component. That component exists only while IsOpen is
 * true. When the Drawer reports closing through OpenChanged, the inner component is dropped. The
 * next opening builds a new one, and its initialization repeats the EmployeeSetup interop call.
 */
using PRIVETEC.Shared.RazorLib.JsInterop;
using PRIVETEC.Shared.RazorLib.OnboardPayroll.CheckComponents;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using PRIVETEC.Shared.Users;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll.Drawers;

public class EmployeeSetupDrawer<TRole> : ComponentBase
    where TRole : Enum
{
    [Inject]
    public CompanyOnboardJsInterop CompanyOnboardJsInterop { get; set; } = null!;

    [Parameter, EditorRequired]
    public TRole[] OnboardingRoles { get; set; } = [];

    private Guid? BusinessPId { get; set; }
    private bool LoadOverlay { get; set; }
    private bool IsOpen { get; set; }

    /// <summary>
    /// Called from outside the render cycle, so the explicit StateHasChanged is what makes the
    /// drawer show. A second call while already open keeps the existing inner component and only
    /// updates its BusinessPId parameter. Because the interop call happens only in that component's
    /// initialization, the new id does not trigger another call.
    /// </summary>
    public void OpenDrawer(Guid? businessPId)
    {
        BusinessPId = businessPId;
        IsOpen = true;
        StateHasChanged();
    }

    /// <summary>
    /// The header and body are passed as RenderFragment attributes that point to the methods below.
    /// Their sequence numbers continue from this method's, covering 0 to 26 with no repeats, so
    /// positions stay stable for diffing. The OpenChanged EventCallback has this component as
    /// receiver, so a close from the Drawer both clears IsOpen and re-renders this component.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
        builder.AddAttribute(3, "HeaderContent", (RenderFragment)BuildHeaderContent);
        builder.AddAttribute(11, "DrawerContent", (RenderFragment)BuildDrawerContent);
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(25);
        builder.AddComponentParameter(26, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private void BuildHeaderContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "w-100");
        builder.OpenComponent<MudText>(6);
        builder.AddComponentParameter(7, "Class", "fw-bold");
        builder.AddComponentParameter(8, "Typo", Typo.h5);
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(content => content.AddContent(10, "Employee Setup")));
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// The roles are forwarded unchanged to AuthorizationView. Content built by
    /// BuildAuthorizedContent is handed over as AuthorizedContent, so both the text and the setup
    /// component depend on that check.
    /// </summary>
    private void BuildDrawerContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "d-flex flex-column h-100");
        builder.OpenComponent<AuthorizationView<TRole>>(14);
        builder.AddComponentParameter(15, "Roles", OnboardingRoles);
        builder.AddAttribute(16, "AuthorizedContent", (RenderFragment)BuildAuthorizedContent);
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void BuildAuthorizedContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(17);
        builder.AddComponentParameter(18, "Class", "mb-12");
        builder.AddComponentParameter(19, "Typo", Typo.body1);
        builder.AddAttribute(20, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(21,
            "\n                        Fill out the forms below to complete federal and\n                        state employee reporting requirements. Not always\n                        required.\n                    ")));
        builder.CloseComponent();

        // Tying the component to IsOpen means closing the drawer disposes it. Reopening re-runs
        // its initialization, and with it the interop call for the current BusinessPId.
        if (IsOpen)
        {
            builder.OpenComponent<EmployeeSetupComponent>(22);
            builder.AddComponentParameter(23, "BusinessPId", BusinessPId);
            builder.CloseComponent();
        }
    }
}
