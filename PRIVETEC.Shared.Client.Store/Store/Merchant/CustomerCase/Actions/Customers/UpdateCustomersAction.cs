/*
 * Action carrying a full customer list to store.
 */
using PRIVETEC.Shared.Merchant.Customers;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers
{
    public record UpdateCustomersAction(List<Customer> Customers);
}
