/*
 * Carries the optional identifier of the invoice that a customer query refers to.
 */
namespace PRIVETEC.Shared.Merchant.Invoices;

public record QueryCustomerInvoiceRequest(Guid? InvoicePId);
