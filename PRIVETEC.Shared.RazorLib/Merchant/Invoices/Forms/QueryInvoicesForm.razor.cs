namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices.Forms;

public partial class QueryInvoicesForm : ComponentBase
{
    
}
