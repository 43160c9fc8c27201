/*
 * Loads the customer named by the optional CustomerPId and publishes it to the shared Fluxor
 * customer state, from which Customer is read back. Without an id, setting parameters does
 * nothing, so whatever customer the store already holds stays selected.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Merchant.Customers;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices;

public partial class InvoicesDisplay : ComponentBase
{
    [Parameter]
    public Guid? CustomerPId { get; set; }

    [Inject]
    private IState<CustomerState> CustomerState { get; set; } = null!;
    [Inject]
    private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
    [Inject]
    private ICustomerService CustomerService { get; set; } = null!;
    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;

    private bool LoadingData { get; set; }
    /// <summary>
    /// True when the page was opened for one customer (its id in the URL); cascaded to the table below.
    /// </summary>
    private bool CustomerRequest => CustomerPId is not null;
    /// <summary>
    /// Read from the store on each access rather than cached, so it shows whatever selection the
    /// store currently holds.
    /// </summary>
    private Customer? Customer => CustomerState.Value.SelectedCustomer;
    
    protected override async Task OnParametersSetAsync()
    {
        if (CustomerRequest is false)
        {
            return;
        }

        LoadingData = true;
        
        var request = new QueryCustomerRequest(CustomerPId);
        var result  = await CustomerService.Get(request);
        
        SnackbarErrorHandler.ShowResult(result);
        // Dispatched whether or not the query succeeded, so a failed lookup still replaces the
        // selection with result.Data.
        Dispatcher.Dispatch(new SelectCustomerAction(result.Data));

        LoadingData = false;
    }
}
