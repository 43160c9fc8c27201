/*
 * Action objects that carry billing statements and Plaid items into the session-state reducers.
 * Each one just keeps the constructor argument in a read-only property. The matching reducers
 * store a null statement or Plaid list as an empty list, while a null selected statement is stored
 * as it is.
 */
using PRIVETEC.Shared.Models.Billing;
using System.Collections.Generic;

namespace PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase.Actions.BillingStatementActions
{
    public class SelectBillingStatementAction
    {
        public PRIVETEC.Shared.Models.Billing.BillingStatementModel BillingStatement { get; }
        public SelectBillingStatementAction(PRIVETEC.Shared.Models.Billing.BillingStatementModel billingStatement)
        {
            BillingStatement = billingStatement;
        }
    }

    public class UpdateBillingStatementsAction
    {
        /// <summary>
        /// The list reference is stored as passed. A sender that keeps changing the same list after
        /// dispatch changes what the action holds.
        /// </summary>
        public List<PRIVETEC.Shared.Models.Billing.BillingStatementModel> BillingStatements { get; }
        public UpdateBillingStatementsAction(List<PRIVETEC.Shared.Models.Billing.BillingStatementModel> billingStatements)
        {
            BillingStatements = billingStatements;
        }
    }
}

namespace PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase.Actions.BankAccountActions
{
    public class UpdatePlaidItemsAction
    {
        public UpdatePlaidItemsAction(List<PRIVETEC.Shared.Plaid.DTOs.PlaidItemModel> plaidItems)
        {
            PlaidItems = plaidItems;
        }

        public List<PRIVETEC.Shared.Plaid.DTOs.PlaidItemModel> PlaidItems { get; }
    }
}
