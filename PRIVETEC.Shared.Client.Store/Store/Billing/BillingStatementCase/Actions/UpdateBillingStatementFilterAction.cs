/*
 * Action record holding a BillingStatementFilter for the BillingStatementCase store.
 */
using PRIVETEC.Shared.Billing;
using PRIVETEC.Shared.Models.Billing;

namespace PRIVETEC.Shared.Client.Store.Store.Billing.BillingStatementCase.Actions;

public record UpdateBillingStatementFilterAction(BillingStatementFilter Filter);
