using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.Enums;

namespace PRIVETEC.BusinessPortal.RazorLib.Merchant.StoredCards;

using Microsoft.AspNetCore.Components;

[Layout(typeof(StoredCardLayout))]
[Route("/" + RouteConstants.STORED_CARDS)]
public partial class _StoredCards : ComponentBase
{
}
