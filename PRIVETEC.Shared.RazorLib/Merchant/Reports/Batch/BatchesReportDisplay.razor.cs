namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch;

public partial class BatchesReportDisplay : Microsoft.AspNetCore.Components.ComponentBase
{
}
