/*
 * Decides between payroll onboarding and the health insurance integration, based on the selected
 * business in the Fluxor BusinessState. When that business has no CheckCompanyId, it renders a
 * prompt with a button to the payroll onboarding route. The button label depends on the business's
 * onboarding step. When a company id exists, it renders an empty host div. OnInitializedAsync then
 * calls the company onboarding JS interop with the business's public id and shows a loading
 * overlay for the length of that call. The render branch and the initialization check use the same
 * whitespace test on the same company id.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Fluxor;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.JsInterop;
using PRIVETEC.Shared.RazorLib.Shared.Components;

namespace PRIVETEC.Shared.RazorLib.HealthInsurance;

public class HealthInsuranceDisplay : ComponentBase
{
    [Inject]
    private IState<BusinessState> BusinessState { get; set; } = null!;

    [Inject]
    private CompanyOnboardJsInterop CompanyOnboardJsInterop { get; set; } = null!;

    private bool LoadOverlay { get; set; } = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // A missing selected business, a null id or a whitespace-only id all lead to the payroll
        // prompt.
        if (string.IsNullOrWhiteSpace(BusinessState.Value.SelectedBusiness?.CheckCompanyId))
        {
            builder.OpenComponent<MudContainer>(0);
            builder.AddComponentParameter(1, "MaxWidth", MaxWidth.Small);
            builder.AddComponentParameter(2, "Class", "h-100 d-flex flex-column");
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(4, "div");
                content.AddAttribute(5, "class", "my-auto");

                content.OpenComponent<MudText>(6);
                content.AddComponentParameter(7, "Typo", Typo.h3);
                content.AddComponentParameter(8, "Class", "mb-4 fw-bold");
                content.AddComponentParameter(9, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddMarkupContent(10, "Payroll is required");
                }));
                content.CloseComponent();

                // The whitespace markup only spaces out the neighbouring text blocks.
                content.AddMarkupContent(11, "\n            ");

                content.OpenComponent<MudText>(12);
                content.AddComponentParameter(13, "Typo", Typo.h6);
                content.AddComponentParameter(14, "Class", "mb-8");
                content.AddComponentParameter(15, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddMarkupContent(16, "To access health insurance benefits, you must signup for our payroll services. Click the button below to get started.");
                }));
                content.CloseComponent();

                content.AddMarkupContent(17, "\n            ");

                content.OpenComponent<MudButton>(18);
                content.AddComponentParameter(19, "Href", PayrollRoutes.Onboard.Url);
                content.AddComponentParameter(20, "Variant", Variant.Filled);
                content.AddComponentParameter(21, "Color", Color.Info);
                content.AddComponentParameter(22, "Size", Size.Large);
                content.AddComponentParameter(23, "ChildContent", (RenderFragment)(button =>
                {
                    // With no selected business the step is null, which is not NotStarted, so the
                    // label becomes "Continue Payroll Onboarding". Only an explicit NotStarted
                    // step gives "Start Payroll Onboarding".
                    CheckOnboardingStep? step = BusinessState.Value.SelectedBusiness?.CheckOnboardingStep;
                    if (step != CheckOnboardingStep.NotStarted)
                    {
                        button.AddMarkupContent(24, "<span>Continue Payroll Onboarding</span>");
                        return;
                    }

                    button.AddMarkupContent(25, "<span>Start Payroll Onboarding</span>");
                }));
                content.CloseComponent();

                content.CloseElement();
            }));
            builder.CloseComponent();
        }
        else
        {
            // This branch is taken under the same non-blank company id test that makes
            // OnInitializedAsync call the integration interop.
            builder.AddMarkupContent(26, "<div class=\"flex-grow-1 w-100 h-100\" id=\"onboardComponent\"></div>");
        }

        // The overlay is rendered in both branches and is driven only by LoadOverlay, which is
        // true just while the interop call is pending.
        builder.OpenComponent<LoadingOverlay>(27);
        builder.AddComponentParameter(28, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        // The business is read once at initialization; a later change in BusinessState does not
        // run the interop call again.
        string? companyId = BusinessState.Value.SelectedBusiness?.CheckCompanyId;
        Guid? businessPublicId = BusinessState.Value.SelectedBusiness?.PublicId;

        // Without a company id nothing is loaded, and the overlay stays hidden.
        if (string.IsNullOrWhiteSpace(companyId) == false)
        {
            LoadOverlay = true;
            // Requests a render so the overlay can show while the interop call is awaited.
            StateHasChanged();

            // The business public id may be null when no business is selected, and the second
            // argument is always passed as null.
            await CompanyOnboardJsInterop.HealthInsuranceIntegration(businessPublicId, null);

            LoadOverlay = false;
            StateHasChanged();
        }
    }
}
