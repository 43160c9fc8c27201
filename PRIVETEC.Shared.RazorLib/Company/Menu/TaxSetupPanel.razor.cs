/*
 * Renders the employer tax setup step of payroll onboarding as a management menu panel, with its
 * body behind a role check on OnboardCompanyRole. The panel's activate and deactivate actions show
 * and hide the tax setup component. That component's failure and retry callbacks exchange it for a
 * retry button and back. Unlike the bank-account and filing panels, no third-party check comes
 * first. The user, the business id and IsThirdParty all go straight to the child, with user and
 * business read from Fluxor state on each render.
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

namespace PRIVETEC.Shared.RazorLib.Company.Menu;

public class TaxSetupPanel<TRole> : FluxorComponent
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
    /// Null when no business is selected, and passed through as null.
    /// </summary>
    private Guid? BusinessPId => BusinessState.Value.SelectedBusiness?.PublicId;

    private bool ShowCheckComponent { get; set; }
    /// <summary>
    /// Set only on failure and left alone by deactivation, so the retry button survives a
    /// deactivate that follows a failure.
    /// </summary>
    private bool ShowRetryComponent { get; set; }

    #endregion

    #region Events

    /// <summary>
    /// Changes only the flag; the new body appears on the next render of this component.
    /// </summary>
    private void OnActivation() => ShowCheckComponent = true;
    
    private void OnDeactivation() => ShowCheckComponent = false;

    private void OnOnboardFailed()
    {
        // Both flags change together so the retry button is chosen next. StateHasChanged is needed
        // since the child's callback is a plain Action, which does not trigger a re-render here.
        ShowCheckComponent = false;
        ShowRetryComponent = true;
        StateHasChanged();
    }

    private void OnOnboardRetry()
    {
        // Restores the check component, e.g. check=false, retry=true becomes check=true,
        // retry=false.
        ShowRetryComponent = false;
        ShowCheckComponent = true;
        StateHasChanged();
    }

    #endregion

    #region Rendering

    /// <summary>
    /// Sequence numbers are constants for Blazor's render diffing and must stay unique within this
    /// method when frames are added.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ManagementMenuPanel>(0);
        builder.AddComponentParameter(1, "Status", Severity.Normal);
        builder.AddComponentParameter(2, "ActivateAction", (Action)OnActivation);
        builder.AddComponentParameter(3, "DeactivateAction", (Action)OnDeactivation);
        builder.AddComponentParameter(4, "MenuContent", (RenderFragment)(menu =>
            menu.AddMarkupContent(5, "\n        Federal & State Taxes\n    ")));
        builder.AddComponentParameter(6, "HeaderContent", (RenderFragment)(header =>
            header.AddMarkupContent(7, "\n        Provide federal & state tax ids and rates\n    ")));
        builder.AddComponentParameter(8, "PanelContent", (RenderFragment)(panel =>
        {
            panel.OpenComponent<AuthorizationView<TRole>>(9);
            panel.AddComponentParameter(10, "Role", OnboardCompanyRole);
            panel.AddComponentParameter(11, "ChildContent", (RenderFragment)(content =>
            {
                // A third-party viewer with the flag on reaches this branch, so TaxSetupComponent
                // receives IsThirdParty as given. The check branch also wins over a still-set
                // retry flag.
                if (ShowCheckComponent)
                {
                    content.OpenComponent<TaxSetupComponent>(12);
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
                    content.AddComponentParameter(19, "OnboardComponentTitle", "Employer Tax Setup");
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
