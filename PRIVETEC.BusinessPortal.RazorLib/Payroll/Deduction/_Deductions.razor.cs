using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.RazorLib.Deduction;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.RazorLib.Payroll.Deduction;

[Authorize]
[Layout(typeof(PayrollLayout))]
[Route("/payroll/deductions")]
public partial class _Deductions : ComponentBase
{
}
