/*
 * Shows stored cards at /merchant/cards behind the ViewStoredCard role. It cascades a
 * CustomerRequest flag to StoredCardsDisplay and its children instead of passing parameters.
 */
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Merchant.StoredCards;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.BusinessPortal.RazorLib.Merchant.StoredCards;

/// <summary>
/// Stored cards page, shown only to users holding the ViewStoredCard role.
/// </summary>
[Route("/merchant/cards")]
[Authorize]
[Layout(typeof(MerchantTerminalLayout))]
public class _StoredCards : ComponentBase
{
    /// <summary>
    /// Not a parameter, so neither the router nor a parent sets it; on this route it keeps its
    /// default false, which marks the list as merchant-wide.
    /// </summary>
    public bool CustomerRequest { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AuthorizationView<AuthRole>>(0);
        builder.AddComponentParameter(1, "Role", AuthRole.ViewStoredCard);
        builder.AddComponentParameter(2, "AuthorizedContent", (RenderFragment)(content =>
        {
            content.OpenComponent<CascadingValue<bool>>(3);
            // StoredCardsDisplay and anything below it must ask for the name CustomerRequest; a
            // receiver with an unmatched name stays at false.
            content.AddComponentParameter(4, "Name", "CustomerRequest");
            content.AddComponentParameter(5, "Value", CustomerRequest);
            content.AddComponentParameter(6, "ChildContent", (RenderFragment)(inner =>
            {
                inner.OpenComponent<StoredCardsDisplay>(7);
                inner.CloseComponent();
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
