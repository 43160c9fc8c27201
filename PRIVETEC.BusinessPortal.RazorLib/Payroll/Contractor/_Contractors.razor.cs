using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.BusinessPortal.RazorLib.Payroll.Contractor;
using PRIVETEC.Shared.RazorLib.Contractor;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.RazorLib.Payroll.Contractor;

[Authorize]
[Layout(typeof(PayrollLayout))]
[Route("/payroll/contractors")]
public partial class _Contractors : ComponentBase
{
}
