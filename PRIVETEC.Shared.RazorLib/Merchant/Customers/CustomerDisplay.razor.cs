/*
 * Loads a customer by id each time the component's parameters are set and places it in a shared
 * Fluxor store. The fetch goes through the customer service, its result is reported by the
 * snackbar handler, and the returned data goes to the selector; the Customer property then reads
 * the selected customer back out of the store state rather than from the response. LoadingData
 * brackets the request so the markup can show progress.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Store.Selectors;
using PRIVETEC.Shared.Client.Store;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Merchant.Customers;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers;

public partial class CustomerDisplay<TRole> : ComponentBase
    where TRole : Enum
{
    [Parameter, EditorRequired]
    public Guid? CustomerPId { get; set; }

    [Parameter, EditorRequired]
    public TRole UpdateCustomerRole { get; set; } = default!;
    
    [Parameter, EditorRequired]
    public TRole ViewTransactionRole { get; set; } = default!;

    [Parameter, EditorRequired]
    public TRole ViewInvoiceRole { get; set; } = default!;

    [Parameter, EditorRequired]
    public TRole ViewRecurringRole { get; set; } = default!;
    
    [Parameter, EditorRequired]
    public TRole ViewInstallmentRole { get; set; } = default!;
    
    [Parameter, EditorRequired]
    public TRole ViewStoredCardRole { get; set; } = default!;

    [Inject]
    private IState<CustomerState> CustomerState { get; set; } = null!;

    [Inject]
    private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
    
    [Inject]
    private ICustomerService CustomerService { get; set; } = null!;

    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;
    
    [Inject]
    private CustomerSelector CustomerSelector { get; set; } = null!;

    private Customer? Customer => CustomerState.Value.SelectedCustomer;

    private bool CustomerRequest => Customer is not null;

    private bool LoadingData { get; set; }

    protected override async Task OnParametersSetAsync()
    {
        // Set before the await, so the render Blazor runs while the request is pending sees the
        // loading flag.
        LoadingData = true;
        
        var queryCustomerRequest = new QueryCustomerRequest(CustomerPId);
            
        var queryCustomerResponse = await CustomerService.Get(queryCustomerRequest);

        SnackbarErrorHandler.ShowResult(queryCustomerResponse);

        // Runs whatever the response outcome, passing its data along even after an error has been
        // shown.
        CustomerSelector.Select(queryCustomerResponse.Data);
 
        LoadingData = false;
        
        StateHasChanged();
    }
}
