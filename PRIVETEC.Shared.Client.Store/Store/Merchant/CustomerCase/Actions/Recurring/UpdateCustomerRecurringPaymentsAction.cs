/*
 * Wraps a RecurringPayment list; equality compares the list reference, not the items it contains.
 */
using PRIVETEC.Shared.Merchant.Recurring;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Recurring;

public record UpdateCustomerRecurringPaymentsAction(
    List<RecurringPayment> RecurringPayments);
