/*
 * Action with an edited statement, swapped into the list by PublicId.
 */
using PRIVETEC.Shared.Models.Billing;

namespace PRIVETEC.Shared.Client.Store.Store.Billing.AggregateBillingStatementCase.Actions;

public record UpdateAggregateBillingStatementAction(BillingStatementModel Statement);
