/*
 * Action naming the customer to mark as selected.
 */
using PRIVETEC.Shared.Merchant.Customers;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers
{
    public record SelectCustomerAction(Customer Customer);
}
