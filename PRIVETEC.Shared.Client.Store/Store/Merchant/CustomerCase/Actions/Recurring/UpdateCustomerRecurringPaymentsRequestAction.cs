/*
 * Carries one QueryRecurringPaymentsRequest; the property is init-only and takes part in record
 * equality.
 */
using PRIVETEC.Shared.Merchant.Recurring;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Recurring;

public record UpdateCustomerRecurringPaymentsRequestAction(
    QueryRecurringPaymentsRequest Request);
