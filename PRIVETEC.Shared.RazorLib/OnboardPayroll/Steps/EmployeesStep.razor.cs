/*
 * Renders the employee step of the payroll onboarding wizard as a TabStepsPanel whose body is a
 * bordered MudTabs with five panels, each holding one data grid in simple view: employees, company
 * benefits, employee benefits, miscellaneous deductions and child support deductions. Status and
 * disabled flag come from PayrollQuestionnaireUtilities for the Employees step of the business
 * selected in the Fluxor store, recomputed on each render. Save And Continue asks the host to
 * advance to the Contractors step, and Previous Step calls the host's action, so these components
 * fix the step order, not the host.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.RazorLib.Benefit.DataGrids;
using PRIVETEC.Shared.RazorLib.Deduction.DataGrids;
using PRIVETEC.Shared.RazorLib.Employee.DataGrids;
using PRIVETEC.Shared.RazorLib.Shared.TabSteps;
using PRIVETEC.Shared.RazorLib.Utilities.Onboard;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Icon = MudBlazor.Icons;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll.Steps;

public class EmployeesStep : FluxorComponent
{
    [Inject]
    public EmployeeQueries EmployeeQueries { get; set; }


    [Inject]
    public IState<BusinessState> BusinessState { get; set; }


    /// <summary>
    /// EditorRequired only makes the Razor tooling warn when a caller leaves the parameter out. At
    /// runtime it can still be null, and the Save And Continue lambda reads it only on click, so a
    /// missing delegate throws then, not at render.
    /// </summary>
    [Parameter, EditorRequired]
    public Func<CheckOnboardingStep, Task> UpdateCheckOnboardingStep { get; set; }

    [Parameter, EditorRequired]
    public Action ActivatePreviousTab { get; set; }

    private bool LoadingData { get; set; }

    /// <summary>
    /// Reads the selected business from the store on every access, once for Status and once for
    /// IsDisabled per render.
    /// </summary>
    private BusinessModel Business => BusinessState.Value.SelectedBusiness;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TabStepsPanel>(0);
        builder.AddComponentParameter(1, "Title", "Employees");
        builder.AddComponentParameter(2, "Header", "Employee Information");
        builder.AddComponentParameter(3, "Status", PayrollQuestionnaireUtilities.GetStepStatus(Business, CheckOnboardingStep.Employees));
        // The Employees enum value is the key for this step; the contractor step passes
        // Contractors to the same two helpers.
        builder.AddComponentParameter(4, "IsDisabled", PayrollQuestionnaireUtilities.GetDisabledStatus(Business, CheckOnboardingStep.Employees));
        builder.AddAttribute(5, "SubheaderContent", (RenderFragment)(subheader =>
        {
            subheader.AddMarkupContent(6, "\n        Add all employees that have been or will be paid by this company\n        during the year the company starts running payroll.\n    ");
        }));
        builder.AddAttribute(7, "PanelContent", (RenderFragment)(panel =>
        {
            panel.OpenElement(8, "div");
            panel.AddAttribute(9, "Class", "d-flex flex-column w-100 mb-12");
            panel.OpenComponent<MudTabs>(10);
            panel.AddComponentParameter(11, "PanelClass", "pt-5");
            panel.AddComponentParameter(12, "Border", true);
            // Each MudTabPanel registers with the surrounding MudTabs, and the tabs appear in the
            // order the panels are opened here, with the employees grid first.
            panel.AddAttribute(13, "ChildContent", (RenderFragment)(tabs =>
            {
                tabs.OpenComponent<MudTabPanel>(14);
                tabs.AddComponentParameter(15, "Text", "Employees");
                tabs.AddAttribute(16, "ChildContent", (RenderFragment)(tab =>
                {
                    tab.OpenComponent<EmployeesDataGrid>(17);
                    tab.AddComponentParameter(18, "ShowSimpleView", true);
                    tab.CloseComponent();
                }));
                tabs.CloseComponent();
                tabs.AddMarkupContent(19, "\n                ");
                tabs.OpenComponent<MudTabPanel>(20);
                tabs.AddComponentParameter(21, "Text", "Company Benefits");
                tabs.AddAttribute(22, "ChildContent", (RenderFragment)(tab =>
                {
                    tab.OpenComponent<CompanyBenefitsDataGrid>(23);
                    tab.AddComponentParameter(24, "ShowSimpleView", true);
                    tab.CloseComponent();
                }));
                tabs.CloseComponent();
                tabs.AddMarkupContent(25, "\n                ");
                tabs.OpenComponent<MudTabPanel>(26);
                tabs.AddComponentParameter(27, "Text", "Employee Benefits");
                tabs.AddAttribute(28, "ChildContent", (RenderFragment)(tab =>
                {
                    // Benefit.DataGrids resolves against the enclosing PRIVETEC.Shared.RazorLib
                    // namespace, so this compiles even if another imported namespace also declares
                    // an EmployeeBenefitsDataGrid.
                    tab.OpenComponent<Benefit.DataGrids.EmployeeBenefitsDataGrid>(29);
                    tab.AddComponentParameter(30, "ShowSimpleView", true);
                    tab.CloseComponent();
                }));
                tabs.CloseComponent();
                tabs.AddMarkupContent(31, "\n                ");
                tabs.OpenComponent<MudTabPanel>(32);
                tabs.AddComponentParameter(33, "Text", "Misc Deductions");
                tabs.AddAttribute(34, "ChildContent", (RenderFragment)(tab =>
                {
                    tab.OpenComponent<MiscellaneousDeductionsDataGrid>(35);
                    tab.AddComponentParameter(36, "ShowSimpleView", true);
                    tab.CloseComponent();
                }));
                tabs.CloseComponent();
                tabs.AddMarkupContent(37, "\n                ");
                tabs.OpenComponent<MudTabPanel>(38);
                tabs.AddComponentParameter(39, "Text", "Child Support");
                tabs.AddAttribute(40, "ChildContent", (RenderFragment)(tab =>
                {
                    tab.OpenComponent<ChildSupportDeductionsDataGrid>(41);
                    tab.AddComponentParameter(42, "ShowSimpleView", true);
                    tab.CloseComponent();
                }));
                tabs.CloseComponent();
            }));
            panel.CloseComponent();
            panel.CloseElement();
        }));
        // The footer numbering continues at 43, after the last panel number 42, which keeps every
        // sequence literal in the method distinct.
        builder.AddAttribute(43, "FooterContent", (RenderFragment)(footer =>
        {
            footer.OpenComponent<MudButton>(44);
            footer.AddComponentParameter(45, "Class", "ml-auto");
            footer.AddComponentParameter(46, "Variant", Variant.Text);
            footer.AddComponentParameter(47, "Color", Color.Info);
            // The EventCallback has this component as receiver, so the step re-renders after the
            // host's ActivatePreviousTab returns.
            footer.AddComponentParameter(48, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ActivatePreviousTab));
            footer.AddAttribute(49, "ChildContent", (RenderFragment)(content =>
            {
                content.AddMarkupContent(50, "\n            Previous Step\n        ");
            }));
            footer.CloseComponent();
            footer.AddMarkupContent(51, "\n        ");
            // MudSpacer between the two buttons takes up the free width of the footer.
            footer.OpenComponent<MudSpacer>(52);
            footer.CloseComponent();
            footer.AddMarkupContent(53, "\n        ");
            footer.OpenComponent<MudButton>(54);
            footer.AddComponentParameter(55, "Class", "ml-auto");
            footer.AddComponentParameter(56, "Variant", Variant.Filled);
            footer.AddComponentParameter(57, "Color", Color.Primary);
            // From Employees, Save And Continue passes Contractors as the next step. The
            // EventCallback awaits the host's returned Task, so the click handling finishes only
            // when the host has finished updating.
            footer.AddComponentParameter(58, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => UpdateCheckOnboardingStep(CheckOnboardingStep.Contractors))));
            footer.AddAttribute(59, "ChildContent", (RenderFragment)(content =>
            {
                content.AddMarkupContent(60, "\n            Save And Continue\n        ");
            }));
            footer.CloseComponent();
        }));
        // Closes the TabStepsPanel opened at the top. The nested OpenComponent and OpenElement
        // calls inside each fragment close in reverse order of opening.
        builder.CloseComponent();
    }
}
