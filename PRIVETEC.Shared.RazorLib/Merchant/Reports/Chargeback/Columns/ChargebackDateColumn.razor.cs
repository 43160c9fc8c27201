namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Chargeback.Columns;

public partial class ChargebackDateColumn : Microsoft.AspNetCore.Components.ComponentBase
{
}
