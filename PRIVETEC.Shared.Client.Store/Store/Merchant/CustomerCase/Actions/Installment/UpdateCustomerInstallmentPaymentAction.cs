/*
 * One InstallmentPayment wrapped in a positional record, with value equality and deconstruction
 * built in.
 */
using PRIVETEC.Shared.Merchant.Installment;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Installment;

public record UpdateCustomerInstallmentPaymentAction(
    InstallmentPayment InstallmentPayment);
