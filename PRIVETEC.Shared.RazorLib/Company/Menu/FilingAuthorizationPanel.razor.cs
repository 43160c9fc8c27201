/*
 * Renders the filing-authorization step of payroll onboarding as a management menu panel, with its
 * body behind a role check on OnboardCompanyRole. Activate and deactivate actions from the panel
 * turn the check component on and off. The check component's failure and retry callbacks trade it
 * for a retry button and back again. Third-party viewers are shown an access-denied component
 * instead. The user and the selected business id come from Fluxor state at render time, so each
 * render passes the current store values.
 */
using System;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Users.LoggedInUserCase;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.Shared.Users;
using PRIVETEC.Shared.RazorLib.OnboardPayroll.CheckComponents;
using PRIVETEC.Shared.RazorLib.OnboardPayroll.Components;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.ManagementMenu;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Spectre_Library.Components;

namespace PRIVETEC.Shared.RazorLib.Company.Menu;

public class FilingAuthorizationPanel<TRole> : FluxorComponent
    where TRole : Enum
{
    [Inject]
    public IState<LoggedInUserState> LoggedInUserState { get; set; } = null!;
    [Inject]
    public IState<BusinessState> BusinessState { get; set; } = null!;

    #region Parameters

    [Parameter, EditorRequired]
    public TRole OnboardCompanyRole { get; set; } = default!;
    
    [Parameter, EditorRequired]
    public bool IsThirdParty { get; set; }

    #endregion
    
    #region Properties

    private LoggedInUser LoggedInUser => LoggedInUserState.Value.LoggedInUser;
    /// <summary>
    /// Null when no business is selected; that null goes to the check component unchanged.
    /// </summary>
    private Guid? BusinessPId => BusinessState.Value.SelectedBusiness?.PublicId;

    private bool ShowCheckComponent { get; set; }
    /// <summary>
    /// Raised only by a failure report. Deactivation does not clear it, so a failure followed by a
    /// deactivate still leaves the retry button showing.
    /// </summary>
    private bool ShowRetryComponent { get; set; }

    #endregion

    #region Events

    /// <summary>
    /// Sets only the flag read by BuildRenderTree; the effect appears on this component's next
    /// render.
    /// </summary>
    private void OnActivation() => ShowCheckComponent = true;
    
    private void OnDeactivation() => ShowCheckComponent = false;

    private void OnOnboardFailed()
    {
        // Flips both flags at once so the retry button takes the check component's place.
        // StateHasChanged is required because the child calls back through a plain Action, which
        // does not re-render this component on its own.
        ShowCheckComponent = false;
        ShowRetryComponent = true;
        StateHasChanged();
    }

    private void OnOnboardRetry()
    {
        // Undoes the failure swap, e.g. check=false, retry=true becomes check=true, retry=false,
        // so the check component is built again.
        ShowRetryComponent = false;
        ShowCheckComponent = true;
        StateHasChanged();
    }

    #endregion

    #region Rendering

    /// <summary>
    /// Hard-coded sequence numbers let Blazor diff frames across renders. They must be unique
    /// within this method, not ordered, which is why 21 appears early. New frames need unused
    /// numbers.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ManagementMenuPanel>(0);
        builder.AddComponentParameter(1, "Status", Severity.Normal);
        builder.AddComponentParameter(2, "ActivateAction", (Action)OnActivation);
        builder.AddComponentParameter(3, "DeactivateAction", (Action)OnDeactivation);
        builder.AddComponentParameter(4, "MenuContent", (RenderFragment)(menu =>
            menu.AddMarkupContent(5, "\n        Filing Authorization\n    ")));
        builder.AddComponentParameter(6, "HeaderContent", (RenderFragment)(header =>
            header.AddMarkupContent(7, "\n        Sign federal and state authorization forms\n    ")));
        builder.AddComponentParameter(8, "PanelContent", (RenderFragment)(panel =>
        {
            panel.OpenComponent<AuthorizationView<TRole>>(9);
            panel.AddComponentParameter(10, "Role", OnboardCompanyRole);
            panel.AddComponentParameter(11, "ChildContent", (RenderFragment)(content =>
            {
                // Tested before the flags, so a third-party viewer always gets the denial here.
                if (IsThirdParty)
                {
                    content.OpenComponent<ThirdPartyAccessDenied>(21);
                    content.CloseComponent();
                }
                else if (ShowCheckComponent)
                {
                    // Rendered whenever the check flag is set, even if the retry flag is also
                    // still true. That happens after a failure followed by activation.
                    content.OpenComponent<FilingAuthorizationComponent>(12);
                    content.AddComponentParameter(13, "LoggedInUser", LoggedInUser);
                    content.AddComponentParameter(14, "BusinessPId", BusinessPId);
                    content.AddComponentParameter(15, "IsThirdParty", IsThirdParty);
                    content.AddComponentParameter(16, "OnOnboardRetry", (Action)OnOnboardRetry);
                    content.AddComponentParameter(17, "OnOnboardFailed", (Action)OnOnboardFailed);
                    content.CloseComponent();
                }
                else if (ShowRetryComponent)
                {
                    content.OpenComponent<RetryOnboardButton>(18);
                    content.AddComponentParameter(19, "OnboardComponentTitle", "Filing Authorization");
                    content.AddComponentParameter(20, "OnOnboardRetry", (Action)OnOnboardRetry);
                    content.CloseComponent();
                }
            }));
            panel.CloseComponent();
        }));
        builder.CloseComponent();
    }

    #endregion
}
