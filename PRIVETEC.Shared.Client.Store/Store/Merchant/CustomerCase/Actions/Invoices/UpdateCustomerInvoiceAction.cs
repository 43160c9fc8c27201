/*
 * Holds one Invoice; two instances are equal when their Invoice values are equal.
 */
using PRIVETEC.Shared.Merchant.Invoices;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Invoices;

public record UpdateCustomerInvoiceAction(Invoice Invoice);
