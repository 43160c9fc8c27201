/*
 * Names by public id the one recurring payment to look up.
 */
namespace PRIVETEC.Shared.Merchant.Recurring;

public record QueryRecurringPaymentRequest(Guid? RecurringPId);
