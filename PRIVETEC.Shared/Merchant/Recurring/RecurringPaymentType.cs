/*
 * Two payment kinds by declaration order: Recurring is 0 and Installment is 1.
 */
namespace PRIVETEC.Shared.Merchant.Recurring;

public enum RecurringPaymentType {
    Recurring,
    Installment,
}
