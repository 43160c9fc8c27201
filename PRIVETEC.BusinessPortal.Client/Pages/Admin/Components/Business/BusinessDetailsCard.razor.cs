/*
 * Renders an admin card with the selected business's general and payroll details, reading both the
 * business and its linked payroll company from Fluxor state. The markup is built by hand in
 * BuildRenderTree. On initialization, LoadData may query the company and sets LoadingData around
 * that call, so the payroll grid shows a spinner until it finishes. The card sits in a MudPaper,
 * followed by an EditBusinessDrawer whose reference is captured for the Edit button. Small static
 * helpers wrap their output in a region, so their inner sequence numbers restart at zero without
 * clashing with the caller's.
 */
#nullable enable
using PRIVETEC.BusinessPortal.Client.Pages.Admin.Drawers.Business;
using PRIVETEC.BusinessPortal.Client.State;
using PRIVETEC.Shared.RazorLib.Utilities.Chips;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Company;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.Utilities;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Pages.Admin.Components.Business;

public class BusinessDetailsCard : SessionStateComponent
{
    [Inject] public CompanyQueries CompanyQueries { get; set; }
    [Inject] public IState<CompanyState> CompanyState { get; set; }
    [Inject] public IState<BusinessState> BusinessState { get; set; }

    /// <summary>
    /// Both properties read the store on every access, so each render shows whatever the state
    /// holds at that moment.
    /// </summary>
    public BusinessModel Business => BusinessState.Value.SelectedBusiness;
    public CheckCompany Company => CompanyState.Value.Company;

    public bool LoadingData { get; set; }

    protected override async Task OnInitializedAsync()
    {
        await LoadData();
        await base.OnInitializedAsync();
    }
    
    public async Task LoadData()
    {
        // Rendering before the await lets the spinner show while the query runs; the second
        // StateHasChanged removes it.
        LoadingData = true;
        StateHasChanged();
        // A company already in state is reused. A query is only made when the selected business
        // has a non-blank CheckCompanyId; otherwise the payroll section shows only the
        // business-level items.
        if (CompanyState.Value.Company == null)
        {
            if (!string.IsNullOrWhiteSpace(Business?.CheckCompanyId))
            {
                // The return value is not used; the Company property reads CompanyState when the
                // card renders.
                await CompanyQueries.Get(null, false, true);
            }
        }
        LoadingData = false;
        StateHasChanged();
    }
    
    private EditBusinessDrawer? _editBusinessDrawer;

    public void Edit()
    {
        // The drawer reference is captured in the same render pass that shows the Edit button, so
        // it is set before a click can arrive.
        _editBusinessDrawer.OpenDrawer();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // With no business selected, nothing is rendered, not even the drawer.
        if (Business == null)
            return;

        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-5");
        builder.AddComponentParameter(2, "Elevation", 8);
        // The method group is cast to RenderFragment so the MudPaper receives it as its
        // ChildContent delegate.
        builder.AddAttribute(3, "ChildContent", (RenderFragment)BuildCardContent);
        builder.CloseComponent();

        builder.OpenComponent<EditBusinessDrawer>(4);
        // Reference capture stores the drawer instance so Edit can call OpenDrawer on it.
        builder.AddComponentReferenceCapture(5, drawer => _editBusinessDrawer = (EditBusinessDrawer)drawer);
        builder.CloseComponent();
    }

    private void BuildCardContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-center gap-4 mb-12");
        builder.OpenElement(2, "div");
        AddText(builder, 3, Typo.h6, "fw-bold", Text("Business Details"));
        AddText(builder, 4, Typo.body1, null, Text(Business?.PublicId));
        builder.CloseElement();
        AddSpacer(builder, 5);
        builder.OpenComponent<MudButton>(6);
        builder.AddComponentParameter(7, "Variant", Variant.Text);
        builder.AddComponentParameter(8, "Color", Color.Info);
        builder.AddComponentParameter(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Edit));
        builder.AddAttribute(10, "ChildContent", Text("Edit"));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "d-flex align-center gap-4");
        AddText(builder, 13, Typo.subtitle1, "fw-bold", Text("General Information"));
        AddSpacer(builder, 14);
        // The chip color comes from BusinessChips.Status and its text from the status enum's
        // Description.
        AddChip(builder, 15, BusinessChips.Status(Business.Status), Business.Status.Description());
        builder.CloseElement();
        AddDivider(builder, 16);

        builder.OpenComponent<MudGrid>(17);
        builder.AddComponentParameter(18, "Class", "mb-12");
        builder.AddAttribute(19, "ChildContent", (RenderFragment)BuildGeneralInformation);
        builder.CloseComponent();

        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "d-flex align-center gap-5");
        AddText(builder, 22, Typo.subtitle1, "fw-bold", Text("Payroll Information"));
        AddSpacer(builder, 23);
        // NotStarted shows "Start Onboarding", Completed shows no button, and every other step
        // shows "Continue Onboarding". The two branches use different sequence numbers so the diff
        // treats the buttons as separate frames.
        if (Business.CheckOnboardingStep == CheckOnboardingStep.NotStarted)
        {
            AddOnboardingButton(builder, 24, "Start Onboarding");
        }
        else if (Business.CheckOnboardingStep != CheckOnboardingStep.Completed)
        {
            AddOnboardingButton(builder, 25, "Continue Onboarding");
        }
        builder.CloseElement();
        AddDivider(builder, 26);

        builder.OpenComponent<MudGrid>(27);
        builder.AddAttribute(28, "ChildContent", (RenderFragment)BuildPayrollInformation);
        builder.CloseComponent();
    }

    private void BuildGeneralInformation(RenderTreeBuilder builder)
    {
        AddItem(builder, 0, "Legal Name", "fw-bold",
            value => AddText(value, 1, Typo.body1, null, Text(Business.LegalName)));
        AddItem(builder, 1, "DBA Name", "fw-bold",
            value => AddText(value, 1, Typo.body1, null, Text(Business.DBAName)));
        AddItem(builder, 2, "Primary Email", "fw-bold",
            value => AddLink(value, 1, LinkUtilities.MailTo(Business.PrimaryEmail?.EmailAddress), Business.PrimaryEmail?.EmailAddress));
        AddItem(builder, 3, "Primary Phone", "fw-bold",
            value => AddLink(value, 1, LinkUtilities.Tel(Business.PrimaryPhone?.PhoneNumber), Business.PrimaryPhone?.PhoneNumber));
        // The address renders as two stacked divs: street, then area.
        AddItem(builder, 4, "Primary Address", "fw-bold",
            value => AddText(value, 1, Typo.body1, null, address =>
            {
                address.OpenElement(0, "div");
                address.AddContent(1, Business.PrimaryAddress?.Street);
                address.CloseElement();
                address.OpenElement(2, "div");
                address.AddContent(3, Business.PrimaryAddress?.Area);
                address.CloseElement();
            }));
    }

    private void BuildPayrollInformation(RenderTreeBuilder builder)
    {
        // PayrollActivated true gives a green "Active" chip; false gives a default-colored
        // "Deactivated" chip.
        AddItem(builder, 0, "Payroll Status", "",
            value => AddChip(value, 1, Business.PayrollActivated ? Color.Success : Color.Default,
                Business.PayrollActivated ? "Active" : "Deactivated"));
        AddItem(builder, 1, "Onboarding Step", "",
            value => AddChip(value, 1, BusinessChips.PayrollOnboardingStep(Business.CheckOnboardingStep),
                Business.CheckOnboardingStep.Description()));

        // While loading, the four company items are replaced by a spinner. After loading with no
        // company in state, they are simply left out.
        if (!LoadingData)
        {
            if (Company != null)
            {
                AddItem(builder, 2, "Implementation Status", "",
                    value => AddChip(value, 1, PayrollChips.ImplementationStatus(Company?.Implementation?.Status),
                        Company?.Implementation?.Status.Description()));
                AddItem(builder, 3, "Onboarding Status", "",
                    value => AddChip(value, 1, PayrollChips.OnboardStatus(Company?.Onboard?.Status),
                        Company?.Onboard?.Status.Description()));
                AddItem(builder, 4, "Default Pay Frequency", "",
                    value => AddChip(value, 1, Color.Default, Company?.PayFrequency.Description()));
                AddItem(builder, 5, "Default Processing Period", "",
                    value => AddChip(value, 1, Color.Default, Company?.ProcessingPeriod.Description()));
            }
        }
        else
        {
            builder.OpenComponent<PRIVETEC.BusinessPortal.Client.Shared.Components.LoadingData>(6);
            builder.AddComponentParameter(7, "Size", (Size?)Size.Medium);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Wraps any value as a fragment that writes it as text content at sequence 0.
    /// </summary>
    private static RenderFragment Text(object? value) => content => content.AddContent(0, value);

    private static void AddText(RenderTreeBuilder builder, int sequence, Typo typo, string? cssClass, RenderFragment content)
    {
        // The region gives this helper its own sequence space, so the caller's sequence number is
        // used only once and the inner frames can start at 0.
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        // Class is skipped only for null. The payroll items pass an empty string, which is still
        // sent as the Class parameter.
        if (cssClass != null)
        {
            builder.AddComponentParameter(1, "Class", cssClass);
        }
        builder.AddComponentParameter(2, "Typo", typo);
        builder.AddAttribute(3, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private static void AddLink(RenderTreeBuilder builder, int sequence, string href, string? text)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudLink>(0);
        builder.AddComponentParameter(1, "Typo", Typo.body1);
        builder.AddComponentParameter(2, "Href", href);
        builder.AddAttribute(3, "ChildContent", Text(text));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private static void AddChip(RenderTreeBuilder builder, int sequence, Color color, string? text)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudChip<string>>(0);
        builder.AddComponentParameter(1, "Color", color);
        builder.AddComponentParameter(2, "Size", Size.Small);
        builder.AddComponentParameter(3, "Label", true);
        builder.AddAttribute(4, "ChildContent", Text(text));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Each item is a grid cell spanning the full row on xs and half a row on md, with the label as
    /// subtitle1 text followed by the value fragment. Value fragments use sequence 1 because the
    /// label takes 0 inside the same child content.
    /// </summary>
    private static void AddItem(RenderTreeBuilder builder, int sequence, string label, string labelClass, RenderFragment value)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "md", 6);
        builder.AddComponentParameter(2, "xs", 12);
        // Closing over label and value builds a new fragment for each item, so each cell renders
        // its own label and value.
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(item =>
        {
            AddText(item, 0, Typo.subtitle1, labelClass, Text(label));
            value(item);
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private static void AddOnboardingButton(RenderTreeBuilder builder, int sequence, string label)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudButton>(0);
        builder.AddComponentParameter(1, "Variant", Variant.Text);
        builder.AddComponentParameter(2, "Color", Color.Info);
        // Both onboarding labels link to the same onboarding route, whatever the current step.
        builder.AddComponentParameter(3, "Href", PayrollRoutes.Onboard.Url);
        builder.AddAttribute(4, "ChildContent", Text(label));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private static void AddSpacer(RenderTreeBuilder builder, int sequence)
    {
        // A spacer is a single component frame, so it uses the caller's sequence directly without
        // a region.
        builder.OpenComponent<MudSpacer>(sequence);
        builder.CloseComponent();
    }

    private static void AddDivider(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudDivider>(0);
        // The margins put a small gap above each section divider and a larger gap below it, before
        // the grid.
        builder.AddComponentParameter(1, "Class", "mt-1 mb-4");
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
