/*
 * Identifies by public id the installment plan a delete targets.
 */
namespace PRIVETEC.Shared.Merchant.Installment
{
    public record DeleteInstallmentPaymentRequest(Guid? InstallmentPId);
}
