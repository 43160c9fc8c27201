/*
 * Action that replaces the whole statement list and keeps filter and selection.
 */
using PRIVETEC.Shared.Models.Billing;

namespace PRIVETEC.Shared.Client.Store.Store.Billing.AggregateBillingStatementCase.Actions;

public record UpdateAggregateBillingStatementsAction(List<BillingStatementModel> Statements);
