/*
 * Holds the billing statement feature's filter, loaded statements and current selection as Fluxor
 * feature state. The constructor's optional arguments let the reducers rebuild the state one field
 * at a time. GetInitialState supplies the empty starting value.
 */
using PRIVETEC.Shared.Billing;
using PRIVETEC.Shared.Models.Billing;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Billing.BillingStatementCase
{
    public class BillingStatementState(BillingStatementFilter? statementFilter = null,
        List<BillingStatementModel>? billingStatements = null,
        BillingStatementModel? selectedBillingStatement = null) : Feature<BillingStatementState>
    {
        /// <summary>
        /// A null filter becomes a fresh default filter, so StatementFilter is never null after
        /// construction.
        /// </summary>
        public BillingStatementFilter StatementFilter { get; set; } = statementFilter ?? new BillingStatementFilter();

        /// <summary>
        /// This stays null until a list is supplied.
        /// </summary>
        public List<BillingStatementModel>? BillingStatements { get; set; } = billingStatements;

        public BillingStatementModel? SelectedBillingStatement { get; set; } = selectedBillingStatement;

        public override string GetName() => "Billing Statement State";

        protected override BillingStatementState GetInitialState() => new();
        
        /// <summary>
        /// This returns a new default instance rather than clearing the current one.
        /// </summary>
        public BillingStatementState ResetState() => GetInitialState();
    }
}
