/*
 * Names by public id the recurring payment to delete.
 */
using FluentValidation;

namespace PRIVETEC.Shared.Merchant.Recurring;

public record DeleteRecurringPaymentRequest(Guid? RecurringPId);
