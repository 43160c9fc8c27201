using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.RazorLib.Benefit;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.RazorLib.Payroll.Benefit;

[Authorize]
[Layout(typeof(PayrollLayout))]
[Route("/payroll/benefits")]
public partial class _Benefit : ComponentBase
{
}
