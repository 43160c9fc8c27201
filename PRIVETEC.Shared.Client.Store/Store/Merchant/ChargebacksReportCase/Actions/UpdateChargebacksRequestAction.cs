/*
 * Action carrying new query filters for the chargebacks report.
 */
using PRIVETEC.Shared.Merchant.Batch;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.ChargebacksReportCase.Actions
{
    public record UpdateChargebacksRequestAction(TransactionsRequest Request);
}
