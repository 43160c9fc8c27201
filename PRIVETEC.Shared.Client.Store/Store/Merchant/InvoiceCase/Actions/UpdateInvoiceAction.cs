/*
 * Carries one edited invoice, matched to the list and selection by PublicId.
 */
using PRIVETEC.Shared.Merchant.Invoices;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.InvoiceCase.Actions;

public record UpdateInvoiceAction(Invoice Invoice);
