/*
 * Names by public id the recurring payment to submit.
 */
using FluentValidation;

namespace PRIVETEC.Shared.Merchant.Recurring;

public record SubmitRecurringPaymentRequest(Guid? RecurringPId);
