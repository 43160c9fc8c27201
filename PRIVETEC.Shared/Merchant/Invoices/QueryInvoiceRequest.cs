/*
 * Names by public id the single invoice to fetch.
 */
namespace PRIVETEC.Shared.Merchant.Invoices
{
    public record QueryInvoiceRequest(Guid? InvoicePId);
}
