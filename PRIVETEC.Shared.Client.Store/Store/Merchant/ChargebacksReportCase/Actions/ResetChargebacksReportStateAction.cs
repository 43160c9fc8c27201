/*
 * Action with no data; dispatching it puts the chargebacks report back to its defaults.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Merchant.ChargebacksReportCase.Actions
{
    public record ResetChargebacksReportStateAction();
}
