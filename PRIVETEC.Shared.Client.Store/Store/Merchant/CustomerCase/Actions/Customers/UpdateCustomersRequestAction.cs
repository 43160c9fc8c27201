/*
 * Action carrying new query filters for the customers list.
 */
using PRIVETEC.Shared.Merchant.Customers;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers
{
    public record UpdateCustomersRequestAction(QueryCustomersRequest Request);
}
