/*
 * Positional record carrying a single Invoice, with value equality and deconstruction built in.
 */
using PRIVETEC.Shared.Merchant.Invoices;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Invoices;

public record SelectCustomerInvoiceAction(Invoice Invoice);
