namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch;

public partial class _Imports
{
}
