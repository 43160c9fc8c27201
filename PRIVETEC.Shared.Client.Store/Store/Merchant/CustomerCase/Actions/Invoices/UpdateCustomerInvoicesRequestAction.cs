/*
 * Carries one QueryInvoicesRequest in an init-only property that cannot be reassigned after
 * construction.
 */
using PRIVETEC.Shared.Merchant.Invoices;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Invoices;

public record UpdateCustomerInvoicesRequestAction(QueryInvoicesRequest Request);
