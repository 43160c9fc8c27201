/*
 * Action records that the billing statement reducers match by type to delete, reset, select or
 * replace a statement.
 */
using PRIVETEC.Shared.Models.Billing;

namespace PRIVETEC.Shared.Client.Store.Store.Billing.BillingStatementCase.Actions;

public record DeleteBillingStatementAction(Guid? StatementPId);

public record ResetBillingStatementStateAction();

public record SelectBillingStatementAction(BillingStatementModel? Statement);

public record UpdateBillingStatementAction(BillingStatementModel Statement);
