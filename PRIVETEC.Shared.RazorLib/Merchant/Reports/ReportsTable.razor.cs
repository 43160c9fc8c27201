using PRIVETEC.Shared.Client.Navigation;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports;

public partial class ReportsTable : ComponentBase
{
}
