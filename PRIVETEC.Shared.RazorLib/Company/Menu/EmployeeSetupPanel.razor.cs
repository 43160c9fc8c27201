/*
 * Renders the employee-setup step of payroll onboarding as a management menu panel whose body is
 * gated by a role check on OnboardCompanyRole. A single flag, set by the panel's activate action
 * and cleared by its deactivate action, decides whether the setup component is rendered. Unlike
 * the other onboarding panels here, it has no failure or retry path and no third-party gate. The
 * selected business id is read from Fluxor state on each render.
 */
using System;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.Shared.RazorLib.OnboardPayroll.CheckComponents;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.ManagementMenu;
using PRIVETEC.Shared.RazorLib.Shared.Auth;

namespace PRIVETEC.Shared.RazorLib.Company.Menu;

public class EmployeeSetupPanel<TRole> : FluxorComponent
    where TRole : Enum
{
    [Inject]
    public IState<BusinessState> BusinessState { get; set; } = null!;

    #region Parameters

    [Parameter, EditorRequired]
    public TRole OnboardCompanyRole { get; set; } = default!;

    #endregion
    
    #region Properties

    /// <summary>
    /// Null when no business is selected; it is passed on as is.
    /// </summary>
    private Guid? BusinessPId => BusinessState.Value.SelectedBusiness?.PublicId;

    private bool ShowCheckComponent { get; set; }

    #endregion

    #region Events

    /// <summary>
    /// Only sets the flag; the change shows up the next time this component renders.
    /// </summary>
    private void OnActivation() => ShowCheckComponent = true;
    
    private void OnDeactivation() => ShowCheckComponent = false;

    #endregion

    #region Rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ManagementMenuPanel>(0);
        builder.AddComponentParameter(1, "Status", Severity.Normal);
        builder.AddComponentParameter(2, "ActivateAction", (Action)OnActivation);
        builder.AddComponentParameter(3, "DeactivateAction", (Action)OnDeactivation);
        builder.AddComponentParameter(4, "MenuContent", (RenderFragment)(menu =>
            menu.AddMarkupContent(5, "\n        Employee Setup\n    ")));
        builder.AddComponentParameter(6, "HeaderContent", (RenderFragment)(header =>
            header.AddMarkupContent(7, "\n        Complete employee federal and state tax requirements\n    ")));
        builder.AddComponentParameter(8, "PanelContent", (RenderFragment)(panel =>
        {
            panel.OpenComponent<AuthorizationView<TRole>>(9);
            panel.AddComponentParameter(10, "Role", OnboardCompanyRole);
            panel.AddComponentParameter(11, "ChildContent", (RenderFragment)(content =>
            {
                // With the flag off, the role check still renders but with empty child content.
                if (ShowCheckComponent)
                {
                    content.OpenComponent<EmployeeSetupComponent>(12);
                    // The business id is the only input; no user or third-party value is passed to
                    // this step.
                    content.AddComponentParameter(13, "BusinessPId", BusinessPId);
                    content.CloseComponent();
                }
            }));
            panel.CloseComponent();
        }));
        builder.CloseComponent();
    }

    #endregion
}
