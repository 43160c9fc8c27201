/*
 * Wraps an Invoice list; equality checks list identity, so a different list with the same items is
 * not equal.
 */
using PRIVETEC.Shared.Merchant.Invoices;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Invoices;

public record UpdateCustomerInvoicesAction(List<Invoice> Invoices);
