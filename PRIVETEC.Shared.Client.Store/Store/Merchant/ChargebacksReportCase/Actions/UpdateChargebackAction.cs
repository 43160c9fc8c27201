/*
 * Action carrying one changed chargeback to write into the stored list.
 */
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.ChargebacksReportCase.Actions
{
    public record UpdateChargebackAction(BatchTransactionModel Chargeback);
}
