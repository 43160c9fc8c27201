/*
 * Carries one installment payment, matched to the list and selection by PublicId.
 */
using PRIVETEC.Shared.Merchant.Installment;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.InstallmentPaymentCase.Actions;

public record UpdateInstallmentPaymentAction(InstallmentPayment InstallmentPayment);
