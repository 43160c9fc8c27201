/*
 * Action carrying new query filters for a customer's installment payments.
 */
using PRIVETEC.Shared.Merchant.Installment;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Installment
{
    public record UpdateCustomerInstallmentPaymentsRequestAction(QueryInstallmentPaymentsRequest Request);
}
