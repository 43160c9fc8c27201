/*
 * Action holding the nullable public id of the statement to delete.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Billing.AggregateBillingStatementCase.Actions;

public record DeleteAggregateBillingStatementAction(Guid? StatementPId);
