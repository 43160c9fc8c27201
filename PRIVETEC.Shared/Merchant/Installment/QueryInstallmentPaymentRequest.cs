/*
 * Names by public id the single installment plan to fetch.
 */
namespace PRIVETEC.Shared.Merchant.Installment;

public record QueryInstallmentPaymentRequest(Guid? InstallmentPId);
