/*
 * Serves the authenticated /health-insurance page inside OtherProductLayout, so LayoutBase first
 * loads the business and user. It renders HealthInsuranceDisplay only through AuthorizationView's
 * authorized content for the given role.
 */
using Microsoft.AspNetCore.Components;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.RazorLib.HealthInsurance;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.Enums;

namespace PRIVETEC.BusinessPortal.RazorLib.HealthInsurance;

[Authorize]
[Layout(typeof(OtherProductLayout))]
[Route("/health-insurance")]
public class _HealthInsurance : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<AuthorizationView<AuthRole>>(0);
        // The role required is ManageBenefits, not a role specific to insurance.
        __builder.AddComponentParameter(1, "Role", AuthRole.ManageBenefits);
        __builder.AddAttribute(2, "AuthorizedContent", (RenderFragment)((__builder2) =>
        {
            // The display is built inside the fragment, so it is created only when
            // AuthorizationView renders AuthorizedContent.
            __builder2.OpenComponent<HealthInsuranceDisplay>(3);
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}
