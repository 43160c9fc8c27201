/*
 * Action that carries a recurring payment to become the customer's selection.
 */
using PRIVETEC.Shared.Merchant.Recurring;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Recurring;

public record SelectCustomerRecurringPaymentAction(RecurringPayment RecurringPayment);
