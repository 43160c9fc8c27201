/*
 * Carries the invoice stored as the selection; the reducer does not check it, so null clears the
 * selection.
 */
using PRIVETEC.Shared.Merchant.Invoices;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.InvoiceCase.Actions;

public record SelectInvoiceAction(Invoice Invoice);
