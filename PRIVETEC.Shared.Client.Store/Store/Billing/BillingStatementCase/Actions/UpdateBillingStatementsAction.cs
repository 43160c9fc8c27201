/*
 * Action record carrying a list of billing statement models.
 */
using PRIVETEC.Shared.Models.Billing;

namespace PRIVETEC.Shared.Client.Store.Store.Billing.BillingStatementCase.Actions;

public record UpdateBillingStatementsAction(List<BillingStatementModel> Statements);
