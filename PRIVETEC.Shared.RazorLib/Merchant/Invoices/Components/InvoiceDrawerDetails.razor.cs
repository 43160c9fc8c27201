namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices.Components;

public partial class InvoiceDrawerDetails
{
}
