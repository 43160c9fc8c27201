/*
 * Wraps a list of payments; record equality compares the list reference, so a different list with
 * the same items is not equal.
 */
using PRIVETEC.Shared.Merchant.Installment;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Installment;

public record UpdateCustomerInstallmentPaymentsAction(
    List<InstallmentPayment> InstallmentPayments);
