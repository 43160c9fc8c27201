/*
 * Shows a table of customers held in a Fluxor store, and fetches them through the customer service
 * only when the store has no list yet. A load needs the view-customer role and sends the query
 * request kept in state. Its result is shown through the snackbar handler, and only a successful
 * response is dispatched into the store. Buttons open the add and filter drawers. Rows are
 * filtered by the search string.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Tables;

public partial class CustomersTable
    : FluxorComponent
{
    [Inject]
    private IState<CustomerState> CustomerState { get; set; } = null!;
    [Inject]
    private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
    [Inject]
    private ICustomerService CustomerService { get; set; } = null!;
    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;

    [CascadingParameter]
    public AuthenticationState AuthState { get; set; } = null!;

    private AddCustomerDrawer _addCustomerDrawer = null!;
    private QueryCustomersDrawer _queryCustomersDrawer = null!;

    private bool LoadingData { get; set; }

    private string? SearchString { get; set; }

    private List<Customer>? StateCustomers => CustomerState.Value.Customers;
    /// <summary>
    /// Gives the table an empty list while the store is still null, so rendering never sees null.
    /// </summary>
    private List<Customer> Customers => StateCustomers ?? new List<Customer>();

    protected override async Task OnInitializedAsync()
    {
        // A list already in the store, even an empty one, counts as loaded, so returning to the
        // page keeps earlier query results.
        if (CustomerState.Value.Customers is not null)
            return;

        await LoadData();
    }

    private async Task LoadData()
    {
        // Stops a second query from starting while one is still awaiting.
        if (LoadingData)
            return;

        if (!AuthState.User.IsInRole(AuthRole.ViewCustomer))
            return;

        LoadingData = true;
        // Re-renders before the await so the loading flag is visible during the query.
        StateHasChanged();
                
        var request = CustomerState.Value.QueryCustomersRequest;
        var response = await CustomerService.Query(request);
        SnackbarErrorHandler.ShowResult(response);
                
        LoadingData = false;
        StateHasChanged();

        // A failed query leaves the store unchanged; its error was already shown above.
        if (!response.Succeeded)
            return;

        Dispatcher.Dispatch(new UpdateCustomersAction(response.Data));
    }


    private string CustomerHref(Customer customer)
    {
        return MerchantRoutes.Customer(customer.PublicId).Url;
    }

    private void AddCustomer()
    {
        _addCustomerDrawer.OpenDrawer();
    }

    private void OpenFilter()
    {
        _queryCustomersDrawer.OpenDrawer();
    }

    private bool FilterFunc(Customer customer)
    {
        if (string.IsNullOrWhiteSpace(SearchString))
            return true;

        // Example: the search "12" matches a customer whose public id starts with 12 or whose name
        // contains "12", ignoring case.
        return customer.PublicId.Value.ToString().StartsWith(SearchString, 
                   StringComparison.InvariantCultureIgnoreCase) ||
               
               customer.Name.Contains(SearchString,
                   StringComparison.InvariantCultureIgnoreCase);
    }
}
