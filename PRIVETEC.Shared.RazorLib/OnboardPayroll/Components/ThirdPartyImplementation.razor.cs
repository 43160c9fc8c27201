/*
 * Renders a partner onboarding panel: a heading and a divider, then, for users holding one of
 * OnboardingRoles, a grid of three steps with one button each, plus three setup drawers. The
 * render tree is built by hand. BuildAuthorizedContent lays out the steps through BuildStep and
 * captures a reference to each drawer as it renders. Clicking a step's button runs a handler that
 * opens the matching drawer for the public id of the business currently selected in the store.
 */
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;
using PRIVETEC.Shared.RazorLib.JsInterop;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.OnboardPayroll.Drawers;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll.Components;

/// <summary>
/// TRole only flows through to AuthorizationView and the drawers; this component never inspects
/// role values itself.
/// </summary>
public class ThirdPartyImplementation<TRole> : FluxorComponent
    where TRole : Enum
{
    [Inject]
    public CompanyOnboardJsInterop CompanyOnboardJsInterop { get; set; } = null!;
    
    [Inject]
    public IState<BusinessState> BusinessState { get; set; } = null!;
    [Inject]
    public IState<CompanyState> CompanyState { get; set; } = null!;

    /// <summary>
    /// Passed unchanged to the authorization view and to all three drawers, so all of them check
    /// the same roles.
    /// </summary>
    [Parameter]
    [EditorRequired]
    public TRole[] OnboardingRoles { get; set; } = null!;
    
    /// <summary>
    /// Reference capture assigns these fields when each drawer renders, and until then they are
    /// null despite the null! initializer. The buttons that use them render in the same authorized
    /// fragment, so the buttons exist only alongside the drawers.
    /// </summary>
    private TaxSetupDrawer<TRole> _taxSetupDrawer = null!;
    private EmployeeSetupDrawer<TRole> _employeeSetupDrawer = null!;
    private AccountingIntegrationDrawer<TRole> _accountingIntegrationSetupDrawer = null!;

    /// <summary>
    /// Sequence numbers are fixed literals tied to their position in the source, which lets
    /// Blazor's diff match frames across renders. Keep them constant and increasing if elements are
    /// added.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h6);
        builder.AddAttribute(2, "ChildContent",
            (RenderFragment)(title => title.AddContent(0, "Partner Onboarding Steps")));
        builder.CloseComponent();

        builder.OpenComponent<MudDivider>(3);
        builder.AddComponentParameter(4, "Class", "mt-1 mb-6");
        builder.CloseComponent();

        builder.OpenComponent<AuthorizationView<TRole>>(5);
        builder.AddComponentParameter(6, "Roles", OnboardingRoles);
        // Wrapping the method group as a RenderFragment defers building the steps and drawers
        // until the authorization view renders its authorized content.
        builder.AddAttribute(7, "AuthorizedContent", (RenderFragment)BuildAuthorizedContent);
        builder.CloseComponent();
    }

    private void BuildAuthorizedContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
        {
            // Each step gets its own region from the sequence passed here (0, 1 or 2), so the
            // numbers inside BuildStep can repeat across the three calls without clashing.
            BuildStep(grid, 0,
                "<b>Tax Filings</b>: We require federal and state tax ids and tax rates in order to file payroll taxes.",
                "Company Tax Setup",
                TaxSetup);
            BuildStep(grid, 1,
                "<b>Employee Setup</b>: Some states require employers report job codes, tax codes, and/or shareholder status.",
                "Employee Setup",
                EmployeeSetup);
            BuildStep(grid, 2,
                "<b>Accounting</b>: Link your QuickBooks Online account to automatically track and import payroll liabilities.",
                "Accounting Integration",
                AccountingIntegration);
        }));
        builder.CloseComponent();

        // The drawers are rendered as siblings of the grid, not inside it, so they take up no grid
        // columns.
        builder.OpenComponent<TaxSetupDrawer<TRole>>(2);
        builder.AddComponentParameter(3, "OnboardingRoles", OnboardingRoles);
        builder.AddComponentReferenceCapture(4, drawer => _taxSetupDrawer = (TaxSetupDrawer<TRole>)drawer);
        builder.CloseComponent();

        builder.OpenComponent<EmployeeSetupDrawer<TRole>>(5);
        builder.AddComponentParameter(6, "OnboardingRoles", OnboardingRoles);
        builder.AddComponentReferenceCapture(7, drawer => _employeeSetupDrawer = (EmployeeSetupDrawer<TRole>)drawer);
        builder.CloseComponent();

        builder.OpenComponent<AccountingIntegrationDrawer<TRole>>(8);
        builder.AddComponentParameter(9, "OnboardingRoles", OnboardingRoles);
        builder.AddComponentReferenceCapture(10, drawer => _accountingIntegrationSetupDrawer = (AccountingIntegrationDrawer<TRole>)drawer);
        builder.CloseComponent();
    }

    /// <summary>
    /// Splits a row into 7 and 5 of MudGrid's 12 columns: the description on the left and a
    /// full-width button on the right.
    /// </summary>
    private void BuildStep(RenderTreeBuilder builder, int sequence, string description, string buttonText, Action onClick)
    {
        builder.OpenRegion(sequence);

        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", 7);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudText>(0);
            item.AddComponentParameter(1, "Typo", Typo.body1);
            // The description is added with AddMarkupContent, so its <b> tags render as bold HTML.
            // buttonText at sequence 6 is added with AddContent and appears as plain text.
            item.AddAttribute(2, "ChildContent",
                (RenderFragment)(text => text.AddMarkupContent(0, description)));
            item.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudItem>(3);
        builder.AddComponentParameter(4, "xs", 5);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudButton>(0);
            item.AddComponentParameter(1, "Class", "px-8");
            item.AddComponentParameter(2, "Color", Color.Primary);
            item.AddComponentParameter(3, "Variant", Variant.Filled);
            item.AddComponentParameter(4, "FullWidth", true);
            // Creating the callback with this component as receiver makes Blazor re-render this
            // component after the handler runs.
            item.AddComponentParameter(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            item.AddAttribute(6, "ChildContent",
                (RenderFragment)(text => text.AddContent(0, buttonText)));
            item.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseRegion();
    }

    /// <summary>
    /// When no business is selected, PublicId resolves to null and null is passed to OpenDrawer.
    /// Each handler depends on reference capture having already filled its drawer field.
    /// </summary>
    private void TaxSetup()
    {
        _taxSetupDrawer.OpenDrawer(BusinessState.Value.SelectedBusiness?.PublicId);
    }
    private void EmployeeSetup()
    {
        _employeeSetupDrawer.OpenDrawer(BusinessState.Value.SelectedBusiness?.PublicId);
    }
    private void AccountingIntegration()
    {
        _accountingIntegrationSetupDrawer.OpenDrawer(BusinessState.Value.SelectedBusiness?.PublicId);
    }
}
