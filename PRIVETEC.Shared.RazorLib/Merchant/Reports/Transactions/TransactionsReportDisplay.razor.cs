using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions;

public partial class TransactionsReportDisplay : ComponentBase
{
}
