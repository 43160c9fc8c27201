using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.RazorLib.Company;
using Fluxor;
using PRIVETEC.Shared.Enums;

namespace PRIVETEC.BusinessPortal.RazorLib.Payroll.Company;

[Authorize]
[Layout(typeof(PayrollLayout))]
[Route("/payroll/company")]
public partial class _Company : ComponentBase
{
}
