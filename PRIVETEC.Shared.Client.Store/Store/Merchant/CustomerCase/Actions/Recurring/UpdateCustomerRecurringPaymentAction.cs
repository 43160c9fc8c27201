/*
 * Holds one RecurringPayment in an init-only positional property that takes part in equality.
 */
using PRIVETEC.Shared.Merchant.Recurring;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Recurring;

public record UpdateCustomerRecurringPaymentAction(RecurringPayment RecurringPayment);
