/*
 * Action record with no data whose reducer restores the initial installment payment state.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Merchant.InstallmentPaymentCase.Actions;

public record ResetInstallmentPaymentStateAction
{

}
