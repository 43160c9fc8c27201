using PRIVETEC.BusinessPortal.Client.State;
using PRIVETEC.BusinessPortal.Client.Utils;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.Client.Pages.Billing
{
  [Route("/statements")]
  [Authorize]
  [Layout(typeof(MainLayout))]
  public partial class _Billing : SessionStateComponent { }
}
