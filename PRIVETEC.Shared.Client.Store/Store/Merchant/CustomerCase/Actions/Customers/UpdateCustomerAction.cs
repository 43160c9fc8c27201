/*
 * Action carrying one changed customer for the store.
 */
using PRIVETEC.Shared.Merchant.Customers;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers
{
    public record UpdateCustomerAction(Customer Customer);
}
