/*
 * Fluxor reducers for the customer part of CustomerState. Each reducer writes the action's payload
 * into one property of the incoming state and returns state.Copy(). The reset reducer throws
 * everything away by returning a fresh initial state. The single-customer update keeps the loaded
 * list and the current selection in step.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Reducers;

public static class CustomerReducers
{
    [ReducerMethod]
    public static CustomerState ResetCustomerStateAction(
        CustomerState state,
        ResetCustomerStateAction action
    )
    {
        // Clears invoices, transactions, installments, recurring payments and stored cards as well
        // as customers, because ResetState builds a whole new CustomerState.
        return state.ResetState();
    }
    [ReducerMethod]
    public static CustomerState UpdateCustomersRequestAction(
        CustomerState state,
        UpdateCustomersRequestAction action
    )
    {
        // The incoming state is changed in place before Copy, so the old instance also ends up
        // holding the new request.
        state.QueryCustomersRequest = action.Request;
        return state.Copy();
    }
    [ReducerMethod]
    public static CustomerState UpdateCustomersAction(
        CustomerState state,
        UpdateCustomersAction action
    )
    {
        state.Customers = action.Customers;
        return state.Copy();
    }
    [ReducerMethod]
    public static CustomerState SelectCustomerAction(
        CustomerState state,
        SelectCustomerAction action
    )
    {
        state.SelectedCustomer = action.Customer;
        return state.Copy();
    }
    [ReducerMethod]
    public static CustomerState UpdateCustomerAction(
        CustomerState state,
        UpdateCustomerAction action
    )
    {
        // The shared Replace extension swaps the updated customer into the list entry whose
        // PublicId matches, so entries are matched by id and not by reference. When nothing is
        // selected, the comparison below has null on its left side, so the selection changes only
        // if the incoming PublicId is also null.
        state.Customers.Replace(x => x.PublicId == action.Customer.PublicId, action.Customer);
        // Also update the currently selected customer if it matches the customer to be updated
        // Do not update the currently selected customer if they points to other customers
        state.SelectedCustomer =
            state.SelectedCustomer?.PublicId == action.Customer.PublicId
                ? action.Customer
                : state.SelectedCustomer;
        return state.Copy();
    }
}
