/*
 * Layout for payroll pages. After LayoutBase's startup it loads the payroll company when the
 * selected business has a company id, then gates the body. Pages show for a payroll-activated
 * business that has finished onboarding and implementation, or on the onboard page. Otherwise,
 * users holding every onboarding role are redirected to onboarding and others see nothing; a
 * business without payroll activated sees ProductDeactivated.
 */
using PRIVETEC.BusinessPortal.RazorLib.Layouts.Base;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Company;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Navigation;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.RazorLib.Layouts;

public partial class PayrollLayout : LayoutBase
{
    [Inject] public NavigationManager NavigationManager { get; set; }
    [Inject] public CompanyQueries CompanyQueries { get; set; }
    [Inject] public IState<CompanyState> CompanyState { get; set; }

    /// <summary>
    /// A substring match on the full URI, so any URL containing the onboard route's URL counts,
    /// including deeper paths or URLs carrying it in the query.
    /// </summary>
    private bool IsOnboardPage => NavigationManager.Uri.Contains(PayrollRoutes.Onboard.Url);

    /// <summary>
    /// Every role the onboarding steps of a payroll setup use; the onboard page asks for the same
    /// set.
    /// </summary>
    internal static AuthRole[] OnboardRoles => [
        AuthRole.OnboardCompany,
        AuthRole.ManageCompany,
        AuthRole.ManageEmployees,
        AuthRole.ManageContractors,
        AuthRole.ManageBenefits,
        AuthRole.ManageDeductions
    ];

    protected override async Task OnInitializedAsync()
    {
        LoadingData = true;
        await base.OnInitializedAsync();

        // The company is fetched only when the business has a non-blank CheckCompanyId and state
        // lacks it; without an id, Company stays null and the implementation check in the render
        // fails.
        if (!string.IsNullOrWhiteSpace(BusinessState.Value.SelectedBusiness?.CheckCompanyId)
            && CompanyState.Value.Company is null)
        {
            await CompanyQueries.Get();
        }

        LoadingData = false;
    }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<LayoutWrapper>(0);
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<LoadableComponent>(2);
            __builder2.AddComponentParameter(3, "LoadingData", LoadingData);
            __builder2.AddAttribute(4, "ChildContent", (RenderFragment)((__builder3) =>
            {
                if (BusinessState.Value.SelectedBusiness?.PayrollActivated == true)
                {
                    // The body shows only when onboarding is completed and implementation is
                    // completed. The onboard page itself is exempt, otherwise the redirect below
                    // would loop.
                    if ((BusinessState.Value.SelectedBusiness?.CheckOnboardingStep == CheckOnboardingStep.Completed &&
                        CompanyState.Value.Company?.Implementation?.Status == CheckImplementationStatus.Completed) ||
                        IsOnboardPage)
                    {
                        __builder3.AddContent(5, Body);
                    }
                    else
                    {
                        // Example: onboarding step Completed but implementation not Completed, off
                        // the onboard page: a user holding all six OnboardRoles is redirected,
                        // while a user missing any one gets the empty NotAuthorizedContent.
                        __builder3.OpenComponent<AuthorizationView<AuthRole>>(6);
                        __builder3.AddComponentParameter(7, "Roles", OnboardRoles);
                        __builder3.AddComponentParameter(8, "RequiresAll", true);
                        __builder3.AddAttribute(9, "AuthorizedContent", (RenderFragment)((__builder4) =>
                        {
                            __builder4.OpenComponent<Redirect>(10);
                            __builder4.AddComponentParameter(11, "UrlRoute", PayrollRoutes.Onboard);
                            __builder4.CloseComponent();
                        }));
                        __builder3.AddAttribute(13, "NotAuthorizedContent", (RenderFragment)((__builder4) => { }));
                        __builder3.CloseComponent();
                    }
                }
                else
                {
                    // PayrollActivated is compared with true, so a null business also lands here.
                    __builder3.OpenComponent<ProductDeactivated>(12);
                    __builder3.CloseComponent();
                }
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}
