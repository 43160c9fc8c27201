/*
 * Wraps AccountingIntegrationComponent in a drawer with a fixed header and an explanatory
 * paragraph, shown only to users whose roles pass AuthorizationView against OnboardingRoles. A
 * parent opens the drawer by calling OpenDrawer with a business id. That id is stored and passed
 * down to the inner component, which is created only while IsOpen is true. Closing through the
 * Drawer's OpenChanged callback sets IsOpen to false and removes the inner component. Reopening
 * therefore creates a fresh instance whose initialization makes the interop call again.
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

public class AccountingIntegrationDrawer<TRole> : ComponentBase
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
    /// StateHasChanged is needed because the call comes from outside the render cycle, so nothing
    /// else would re-render with the new id and open state. If the drawer is already open, the
    /// inner component persists and only receives the new BusinessPId. Its interop call runs in
    /// initialization only, so it is not repeated for the new id.
    /// </summary>
    public void OpenDrawer(Guid? businessPId)
    {
        BusinessPId = businessPId;
        IsOpen = true;
        StateHasChanged();
    }

    /// <summary>
    /// Sequence numbers are fixed constants used by Blazor's diffing. They run from 0 to 26 across
    /// this method and the nested fragments without reuse, which keeps each position stable between
    /// renders. The OpenChanged callback is created with this component as receiver, so setting
    /// IsOpen from the drawer also triggers a re-render here.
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
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(content => content.AddContent(10, "Accounting Integration")));
        builder.CloseComponent();
        builder.CloseElement();
    }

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

    /// <summary>
    /// The paragraph always renders for authorized users. The component below it is added only
    /// while IsOpen is true, so each opening starts a new instance and each close discards it.
    /// </summary>
    private void BuildAuthorizedContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(17);
        builder.AddComponentParameter(18, "Class", "mb-12");
        builder.AddComponentParameter(19, "Typo", Typo.body1);
        builder.AddAttribute(20, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(21,
            "\n                        Connect your QuickBooks account to automatically track and import\n                        payroll liabilities data.\n                    ")));
        builder.CloseComponent();

        if (IsOpen)
        {
            builder.OpenComponent<AccountingIntegrationComponent>(22);
            builder.AddComponentParameter(23, "BusinessPId", BusinessPId);
            builder.CloseComponent();
        }
    }
}
