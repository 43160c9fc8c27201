using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices.Components;

public partial class QueryInvoicesDrawer : ComponentBase
{
}
