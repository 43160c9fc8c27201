/*
 * Fluxor feature holding a billing statement filter, the loaded statement list and the selected
 * statement. The constructor falls back to a new BillingStatementFilter when no filter is passed,
 * so StatementFilter is not null after construction, while the list and selection may stay null.
 * ResetState returns GetInitialState, which lets a reducer restore these defaults.
 */
using PRIVETEC.Shared.Billing;
using PRIVETEC.Shared.Models.Billing;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Billing.AggregateBillingStatementCase;

public class AggregateBillingStatementState(
    BillingStatementFilter? statementFilter = null,
    List<BillingStatementModel>? billingStatements = null,
    BillingStatementModel? selectedBillingStatement = null)
    : Feature<AggregateBillingStatementState>
{
    public BillingStatementFilter StatementFilter { get; set; } = statementFilter ?? new BillingStatementFilter();
    public List<BillingStatementModel>? BillingStatements { get; set; } = billingStatements;
    public BillingStatementModel? SelectedBillingStatement { get; set; } = selectedBillingStatement;

    public override string GetName() => "Aggregate Billing Statement State";

    protected override AggregateBillingStatementState GetInitialState() =>
        new(null, null, null);

    public AggregateBillingStatementState ResetState() => GetInitialState();
}
