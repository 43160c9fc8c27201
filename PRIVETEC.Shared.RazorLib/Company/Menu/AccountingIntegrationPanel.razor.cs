/*
 * Renders the accounting integration entry of the company menu and creates the integration
 * component only while the entry is active. The menu panel invokes the actions given as
 * ActivateAction and DeactivateAction, which set and clear ShowCheckComponent. The content is
 * wrapped in an authorization view keyed on the given role. The selected business's public id is
 * read from the Fluxor store.
 */
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.RazorLib.OnboardPayroll.CheckComponents;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.ManagementMenu;
using PRIVETEC.Shared.RazorLib.Shared.Auth;

namespace PRIVETEC.Shared.RazorLib.Company.Menu;

public class AccountingIntegrationPanel<TRole> : FluxorComponent where TRole : Enum
{
    /// <summary>
    /// Deriving from FluxorComponent re-renders this component when the state changes, so
    /// BusinessPId follows the current selection.
    /// </summary>
    [Inject] public IState<BusinessState> BusinessState { get; set; }
    [Parameter, EditorRequired] public TRole OnboardCompanyRole { get; set; }
    /// <summary>
    /// Null when no business is selected, and that null is passed on as is.
    /// </summary>
    private Guid? BusinessPId => BusinessState.Value.SelectedBusiness?.PublicId;
    private bool ShowCheckComponent { get; set; }
    
    private void OnActivation() => ShowCheckComponent = true;
    private void OnDeactivation() => ShowCheckComponent = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ManagementMenuPanel>(0);
        // Status is fixed at Normal and does not depend on any integration result.
        builder.AddComponentParameter(1, "Status", Severity.Normal);
        builder.AddComponentParameter(2, "ActivateAction", new Action(OnActivation));
        builder.AddComponentParameter(3, "DeactivateAction", new Action(OnDeactivation));
        builder.AddAttribute(4, "MenuContent", (RenderFragment)(menu =>
        {
            menu.AddMarkupContent(5, "Accounting Integration");
        }));
        builder.AddAttribute(6, "HeaderContent", (RenderFragment)(header =>
        {
            header.AddMarkupContent(7, "Connect your QuickBooks Online account");
        }));
        builder.AddAttribute(8, "PanelContent", (RenderFragment)(panel =>
        {
            panel.OpenComponent<AuthorizationView<TRole>>(9);
            panel.AddComponentParameter(10, "Role", OnboardCompanyRole);
            panel.AddComponentParameter(11, "ChildContent", (RenderFragment)(content =>
            {
                // Leaving the child out of the tree disposes it on deactivation, so each
                // activation builds it again with fresh state.
                if (ShowCheckComponent)
                {
                    content.OpenComponent<AccountingIntegrationComponent>(12);
                    content.AddComponentParameter(13, "BusinessPId", BusinessPId);
                    content.CloseComponent();
                }
            }));
            panel.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
