/*
 * Runs a Blazor component for the selected customer's details, built on Fluxor state. It reads the
 * customer from state, opens an edit drawer, and creates invoices. CreateInvoice shows a loading
 * overlay while the invoice service call runs and reports the result in a snackbar. On success it
 * adds the new invoice to the customer and merchant invoice lists through dispatched update
 * actions, then navigates to the invoice's page.
 */
using System.Threading.Tasks;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Invoices;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Invoices;
using PRIVETEC.Shared.Client.Store.Store.Merchant.InvoiceCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.InvoiceCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Invoices;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;

public partial class CustomerDetails : FluxorComponent
{
    private EditCustomerDrawer _editCustomerDrawer;

    [CascadingParameter]
    public AuthenticationState AuthState { get; set; }

    [Inject]
    private IState<CustomerState> CustomerState { get; set; }
    [Inject]
    private IState<InvoiceState> InvoiceState { get; set; }

    [Inject] private IState<MerchantTerminalState> MerchantTerminalState { get; set; }
    [Inject]
    private ISnackbarErrorHandler SnackbarErrorHandler { get; set; }
    [Inject]
    private IInvoiceService InvoiceService { get; set; }
    [Inject]
    private IDispatcher Dispatcher { get; set; }
    [Inject]
    private NavigationManager NavigationManager { get; set; }

    /// <summary>
    /// Read from state on every access, so it is null when no customer is selected and can change
    /// across an await.
    /// </summary>
    private Customer Customer => CustomerState.Value.SelectedCustomer;
    private bool LoadOverlay { get; set; }

    private void EditCustomer()
    {
        _editCustomerDrawer.OpenDrawer(Customer);
    }

    private async Task CreateInvoice()
    {
        if (Customer is null)
            return;
        // The overlay flag and the StateHasChanged call together make the overlay render before
        // the service call is awaited.
        LoadOverlay = true;
        StateHasChanged();
        // The terminal id is null when no merchant terminal is selected, and the request is still
        // sent.
        var createInvoiceRequest = new CreateInvoiceRequest(MerchantTerminalState.Value.SelectedMerchantTerminal?.PublicId, Customer.PublicId);
        var invoiceResult = await InvoiceService.Add(createInvoiceRequest);
        SnackbarErrorHandler.ShowResult(invoiceResult);
        LoadOverlay = false;
        StateHasChanged();

        if (!invoiceResult.Succeeded)
            return;

        if (CustomerState.Value.SelectedCustomer?.PublicId == Customer.PublicId)
        {
            // Adds to the state's list in place, then passes that same list to the action; if the
            // list is null, the add is skipped but the action is still dispatched.
            CustomerState.Value.Invoices?.Add(invoiceResult.Data);
            Dispatcher.Dispatch(new UpdateCustomerInvoicesAction(CustomerState.Value.Invoices));
        }

        InvoiceState.Value.Invoices?.Add(invoiceResult.Data);
        Dispatcher.Dispatch(new UpdateInvoicesAction(InvoiceState.Value.Invoices));

        // Customer is read again here, after the await, so the route uses whichever customer is
        // selected at that point.
        NavigationManager.NavigateTo(MerchantRoutes.CustomerInvoice(Customer.PublicId, invoiceResult.Data.PublicId).Url);

    }

}
