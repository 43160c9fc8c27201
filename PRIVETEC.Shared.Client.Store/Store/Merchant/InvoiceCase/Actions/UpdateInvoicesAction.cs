/*
 * Carries the complete invoice list, which replaces the stored list as one unit.
 */
using PRIVETEC.Shared.Merchant.Invoices;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.InvoiceCase.Actions;

public record UpdateInvoicesAction(List<Invoice> Invoices);
