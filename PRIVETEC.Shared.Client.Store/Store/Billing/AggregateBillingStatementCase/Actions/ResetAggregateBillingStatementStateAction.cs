/*
 * Action that returns the aggregate statement state to its initial values.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Billing.AggregateBillingStatementCase.Actions;

public record ResetAggregateBillingStatementStateAction();
