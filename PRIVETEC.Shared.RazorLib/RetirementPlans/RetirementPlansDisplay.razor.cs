/*
 * Shows the retirement plans page for the business selected in the Fluxor business state. A
 * business with a blank or missing CheckCompanyId gets a payroll-required prompt, with a button
 * linking to payroll onboarding. Otherwise an empty placeholder div is rendered, and after the
 * first render a JS interop call is made with the business public id. A loading overlay, raised in
 * OnInitializedAsync and cleared once that call returns, is drawn in both cases. Each lifecycle
 * method re-reads the CheckCompanyId test from the state, so all three agree only while the
 * selection stays the same between them.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Fluxor;
using MudBlazor;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.JsInterop;
using PRIVETEC.Shared.RazorLib.Shared.Components;

namespace PRIVETEC.Shared.RazorLib.RetirementPlans;

public class RetirementPlansDisplay : ComponentBase
{
    [Inject]
    private IState<BusinessState> BusinessState { get; set; } = null!;

    [Inject]
    private CompanyOnboardJsInterop CompanyOnboardJsInterop { get; set; } = null!;

    /// <summary>
    /// Starts false and stays false when CheckCompanyId is blank, so the overlay never shows on the
    /// prompt path.
    /// </summary>
    private bool LoadOverlay { get; set; }

    protected override Task OnInitializedAsync()
    {
        if (!string.IsNullOrWhiteSpace(BusinessState.Value.SelectedBusiness?.CheckCompanyId))
        {
            // The overlay is raised before the first render, so the spinner shows
            // while the widget loads rather than after.
            LoadOverlay = true;
        }
        return Task.CompletedTask;
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Runs only on the first render. At that point the onboardComponent div from the else
        // branch of BuildRenderTree is already in the DOM. The second argument is always null.
        if (firstRender && !string.IsNullOrWhiteSpace(BusinessState.Value.SelectedBusiness?.CheckCompanyId))
        {
            await CompanyOnboardJsInterop.RetirementPlansIntegration(
                BusinessState.Value.SelectedBusiness?.PublicId,
                null);

            // OnAfterRenderAsync does not re-render on its own, so StateHasChanged is what makes
            // the overlay disappear. If the awaited call throws, these lines are skipped and
            // LoadOverlay stays true.
            LoadOverlay = false;
            StateHasChanged();
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (string.IsNullOrWhiteSpace(BusinessState.Value.SelectedBusiness?.CheckCompanyId))
        {
            builder.OpenComponent<MudContainer>(0);
            builder.AddComponentParameter(1, "MaxWidth", MaxWidth.Large);
            builder.AddComponentParameter(2, "Class", "h-100 d-flex flex-column");
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(container =>
            {
                container.OpenElement(4, "div");
                container.AddAttribute(5, "class", "my-auto");

                container.OpenComponent<MudText>(6);
                container.AddComponentParameter(7, "Typo", Typo.h3);
                container.AddComponentParameter(8, "Class", "mb-4 fw-bold");
                container.AddAttribute(9, "ChildContent", (RenderFragment)(text =>
                    text.AddMarkupContent(10, "Payroll is required")));
                container.CloseComponent();

                container.OpenComponent<MudText>(12);
                container.AddComponentParameter(13, "Typo", Typo.h6);
                container.AddComponentParameter(14, "Class", "mb-8");
                container.AddAttribute(15, "ChildContent", (RenderFragment)(text =>
                    text.AddMarkupContent(16,
                        "To access retirement plans and 401(k)s, you must signup for our payroll services. Click the button below to get started.")));
                container.CloseComponent();

                container.OpenComponent<MudButton>(18);
                container.AddComponentParameter(19, "Href", PayrollRoutes.Onboard.Url);
                container.AddComponentParameter(20, "Variant", Variant.Filled);
                container.AddComponentParameter(21, "Color", Color.Info);
                container.AddComponentParameter(22, "Size", Size.Large);
                container.AddAttribute(23, "ChildContent", (RenderFragment)(button =>
                {
                    // SelectedBusiness can be null in this branch, because a null business also
                    // has no CheckCompanyId. Step is then null, which is not NotStarted, so the
                    // label reads Continue. Only an explicit NotStarted gives the Start label.
                    var step = BusinessState.Value.SelectedBusiness?.CheckOnboardingStep;
                    if (step == CheckOnboardingStep.NotStarted)
                    {
                        button.AddMarkupContent(25, "<span>Start Payroll Onboarding</span>");
                    }
                    else
                    {
                        button.AddMarkupContent(24, "<span>Continue Payroll Onboarding</span>");
                    }
                }));
                container.CloseComponent();

                container.CloseElement();
            }));
            builder.CloseComponent();
        }
        else
        {
            // Plain markup with a fixed id. The interop call in OnAfterRenderAsync runs only when
            // this branch was rendered.
            builder.AddMarkupContent(26, "<div class=\"flex-grow-1 w-100 h-100\" id=\"onboardComponent\"></div>");
        }

        // Placed after both branches so it exists in either case, and it receives the current
        // LoadOverlay value on every render.
        builder.OpenComponent<LoadingOverlay>(27);
        builder.AddComponentParameter(28, "Loading", LoadOverlay);
        builder.CloseComponent();
    }
}
