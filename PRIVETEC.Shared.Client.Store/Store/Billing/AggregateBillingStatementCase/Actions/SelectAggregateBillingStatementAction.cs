/*
 * Action whose reducer makes the given statement the selected statement.
 */
using PRIVETEC.Shared.Models.Billing;

namespace PRIVETEC.Shared.Client.Store.Store.Billing.AggregateBillingStatementCase.Actions;

public record SelectAggregateBillingStatementAction(BillingStatementModel Statement);
