/*
 * Selecting a customer dispatches a customer-state reset before the selection action. Passing null
 * still runs the reset and then dispatches null as the selection.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Merchant.Customers;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Selectors;

public class CustomerSelector(IDispatcher dispatcher)
{
    public virtual void Select(Customer? customer)
    {
        dispatcher.Dispatch(new ResetCustomerStateAction());
        dispatcher.Dispatch(new SelectCustomerAction(customer));
    }
}
