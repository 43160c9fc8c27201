/*
 * Immutable record holding one InstallmentPayment; two instances are equal when their
 * InstallmentPayment values are equal.
 */
using PRIVETEC.Shared.Merchant.Installment;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Installment;

public record SelectCustomerInstallmentPaymentAction(
    InstallmentPayment InstallmentPayment);
