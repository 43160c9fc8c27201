/*
 * Action naming the chargeback to mark as selected in the report state.
 */
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.ChargebacksReportCase.Actions
{
    public record SelectChargebackAction(BatchTransactionModel Chargeback);
}
