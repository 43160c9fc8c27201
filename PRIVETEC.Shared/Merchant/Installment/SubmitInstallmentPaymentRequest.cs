/*
 * Identifies the installment to pay by its public id alone.
 */
namespace PRIVETEC.Shared.Merchant.Installment;

public record SubmitInstallmentPaymentRequest(Guid? InstallmentPId);
