/*
 * Names the invoice to delete by its public identifier, which may be null.
 */
namespace PRIVETEC.Shared.Merchant.Invoices;

public record DeleteInvoiceRequest(Guid? InvoicePId);
