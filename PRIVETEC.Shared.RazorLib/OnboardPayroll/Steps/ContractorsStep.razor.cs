/*
 * Renders the contractor step of the payroll onboarding wizard by building its render tree by
 * hand. The tree is a TabStepsPanel with fixed title, header and subheader text, a
 * ContractorsDataGrid in simple view as the body, and a footer with Previous Step and Save And
 * Continue buttons. Both footer buttons only call delegates supplied by the host, so changing tabs
 * and saving happen outside this class. Status and disabled flag are recomputed on every render
 * from the business selected in the Fluxor store.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Contractor;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.RazorLib.Contractor.DataGrids;
using PRIVETEC.Shared.RazorLib.Shared.TabSteps;
using PRIVETEC.Shared.RazorLib.Utilities.Onboard;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll.Steps;

/// <summary>
/// Wizard step that lists the company's contractors. Save and Continue asks the host to advance to
/// the CompanyOnboard step, so the step order is set here, not by the host.
/// </summary>
public class ContractorsStep : FluxorComponent
{
    // ---------------------- Injected Queries ----------------------
    [Inject]
    public ContractorQueries ContractorQueries { get; set; }

    // ---------------------- Injected States ----------------------
    [Inject]
    public IState<BusinessState> BusinessState { get; set; }

    [Inject]
    public IState<ContractorState> ContractorState { get; set; } = null!;

    // ---------------------- Parameters ----------------------
    [Parameter]
    public Func<CheckOnboardingStep, Task> UpdateCheckOnboardingStep { get; set; }
    /// <summary>
    /// Wrapped below in an EventCallback whose receiver is this component, so Blazor also
    /// re-renders this step once the host's action returns.
    /// </summary>
    [Parameter]
    public Action ActivatePreviousTab { get; set; }

    /// <summary>
    /// Read fresh from the store on each access. A render reads it twice, once for the status and
    /// once for the disabled flag.
    /// </summary>
    private BusinessModel Business => BusinessState.Value.SelectedBusiness;

    // ---------------------- Layout ----------------------
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals tied to each call's position. Blazor's diff matches
        // frames by them between renders, so a new call needs a new, unused number rather than a
        // computed or reused one.
        builder.OpenComponent<TabStepsPanel>(0);
        builder.AddComponentParameter(1, "Title", "Contractors");
        builder.AddComponentParameter(2, "Header", "Contractor Information");
        // Both values come from PayrollQuestionnaireUtilities with Contractors as the key. This
        // panel's status and disabled state therefore depend only on the selected business and
        // that step.
        builder.AddComponentParameter(3, "Status", PayrollQuestionnaireUtilities.GetStepStatus(Business, CheckOnboardingStep.Contractors));
        builder.AddComponentParameter(4, "IsDisabled", PayrollQuestionnaireUtilities.GetDisabledStatus(Business, CheckOnboardingStep.Contractors));
        builder.AddAttribute(5, "SubheaderContent", (RenderFragment)(subheader =>
        {
            subheader.AddMarkupContent(6, "\n        Add all contractors that have been or will be paid by this company\n        during the year the company starts running payroll.\n    ");
        }));
        // The fragment is only stored here and runs when TabStepsPanel renders its body. Its
        // numbers start at 8 because they continue this method's single numbering.
        builder.AddAttribute(7, "PanelContent", (RenderFragment)(panel =>
        {
            panel.OpenElement(8, "div");
            panel.AddAttribute(9, "Class", "d-flex flex-column w-100 mb-12");
            panel.OpenComponent<ContractorsDataGrid>(10);
            panel.AddComponentParameter(11, "ShowSimpleView", true);
            panel.CloseComponent();
            panel.CloseElement();
        }));
        builder.AddAttribute(12, "FooterContent", (RenderFragment)(footer =>
        {
            footer.OpenComponent<MudButton>(13);
            footer.AddComponentParameter(14, "Class", "ml-auto");
            footer.AddComponentParameter(15, "Variant", Variant.Text);
            footer.AddComponentParameter(16, "Color", Color.Info);
            footer.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ActivatePreviousTab));
            footer.AddAttribute(18, "ChildContent", (RenderFragment)(content =>
            {
                content.AddMarkupContent(19, "\n            Previous Step\n        ");
            }));
            footer.CloseComponent();
            footer.AddMarkupContent(20, "\n        ");
            // The spacer sits between the two buttons and takes up the free width of the footer.
            footer.OpenComponent<MudSpacer>(21);
            footer.CloseComponent();
            footer.AddMarkupContent(22, "\n        ");
            footer.OpenComponent<MudButton>(23);
            footer.AddComponentParameter(24, "Class", "ml-auto");
            footer.AddComponentParameter(25, "Variant", Variant.Filled);
            footer.AddComponentParameter(26, "Color", Color.Primary);
            // The lambda reads UpdateCheckOnboardingStep at click time, so a null parameter throws
            // only on click. CompanyOnboard is the step that follows Contractors.
            footer.AddComponentParameter(27, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => UpdateCheckOnboardingStep(CheckOnboardingStep.CompanyOnboard))));
            footer.AddAttribute(28, "ChildContent", (RenderFragment)(content =>
            {
                content.AddMarkupContent(29, "\n            Save And Continue\n        ");
            }));
            footer.CloseComponent();
        }));
        // Closes the TabStepsPanel opened first. Each Open must be matched by a Close in the same
        // builder, or the frame tree is malformed.
        builder.CloseComponent();
    }
}
