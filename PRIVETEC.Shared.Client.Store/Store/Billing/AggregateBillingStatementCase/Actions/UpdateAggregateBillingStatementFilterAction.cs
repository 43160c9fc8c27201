/*
 * Action that replaces the filter and keeps the list and selection.
 */
using PRIVETEC.Shared.Billing;

namespace PRIVETEC.Shared.Client.Store.Store.Billing.AggregateBillingStatementCase.Actions;

public record UpdateAggregateBillingStatementFilterAction(BillingStatementFilter Filter);
