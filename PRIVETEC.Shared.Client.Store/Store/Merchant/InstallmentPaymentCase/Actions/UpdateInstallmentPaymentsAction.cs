/*
 * Carries a full list that the reducer stores in place of the old one.
 */
using PRIVETEC.Shared.Merchant.Installment;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.InstallmentPaymentCase.Actions;

public record UpdateInstallmentPaymentsAction(List<InstallmentPayment> InstallmentPayments);
