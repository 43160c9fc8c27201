/*
 * Action carrying a whole chargeback list to replace the stored one.
 */
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.ChargebacksReportCase.Actions
{
    public record UpdateChargebacksAction(List<BatchTransactionModel> Chargebacks);
}
