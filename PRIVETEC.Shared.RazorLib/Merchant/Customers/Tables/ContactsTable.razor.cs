/*
 * Shows the selected customer's contacts from Fluxor state, querying the service once at start
 * when the state holds none. Loaded contacts are written onto the customer object and dispatched
 * in an update action, so the state carries them on later visits. Row actions open the add and
 * view drawers, and FilterFunc decides which rows match the search text.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact;
using PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Tables;

public partial class ContactsTable : FluxorComponent
{
    [Inject]
    private IState<CustomerState> CustomerState { get; set; } = null!;
    [Inject]
    private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
    [Inject]
    private ICustomerContactService CustomerContactService { get; set; } = null!;
    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;
    
    private AddCustomerContactDrawer? _addCustomerContactDrawer;
    private ViewCustomerContactDrawer? _viewCustomerContactDrawer;

	private Customer? Customer => CustomerState.Value.SelectedCustomer;
	private List<CustomerContact>? StateContacts => Customer?.Contacts;
	/// <summary>
	/// Never returns null, so the markup can bind even with no customer or no loaded contacts; a
	/// fresh empty list is built on each read in that case.
	/// </summary>
	private List<CustomerContact> Contacts => StateContacts ?? new List<CustomerContact>();
	private bool LoadingData { get; set; }
	private string? SearchString { get; set; }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        
        // Only a non-empty list skips the query; a null or empty contact list triggers a load.
        if (StateContacts?.Any() ?? false)
            return;

        await LoadData();
    }

    private async Task LoadData()
    {
        if (Customer is null)
			return;
		
		// Rendering before and after the await shows the loading state during the request and
		// clears it whether or not the request succeeded.
		LoadingData = true;
		StateHasChanged();

        var request = new QueryCustomerContactsRequest(Customer.PublicId);
        var response = await CustomerContactService.Query(request);
		
		SnackbarErrorHandler.ShowResult(response);
        
		LoadingData = false;
		StateHasChanged();
		
        if (!response.Succeeded)
            return;
        
		
        // This changes the customer object held in state directly, and the dispatch that follows
        // lets subscribers see the new contacts.
        Customer.Contacts = response.Data;
        
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }
	
	private void AddContact()
	{
		if (Customer is null)
			return;
		
		_addCustomerContactDrawer?.OpenDrawer(Customer);
	}
	
	
	private async Task ViewContact(CustomerContact contact)
	{
		// The drawer references are set from the markup after render, so until then a click does
		// nothing.
		if (Customer is null || _viewCustomerContactDrawer is null)
			return;
		
		await _viewCustomerContactDrawer.OpenDrawer(contact);
	}

	private bool FilterFunc(CustomerContact customerContact)
    {
        // Blank search text matches every contact. The id, email and phone match on prefix, while
        // the name and address match anywhere in the text; a missing email, phone or address never
        // matches.
        if (string.IsNullOrWhiteSpace(SearchString))
            return true;
		
        if (customerContact.PublicId.Value.ToString().StartsWith(SearchString, StringComparison.InvariantCultureIgnoreCase))
            return true;

        if (customerContact.FullName.Contains(SearchString, StringComparison.InvariantCultureIgnoreCase))
            return true;

		if (customerContact.PrimaryEmail?.Email?.StartsWith(SearchString, StringComparison.InvariantCultureIgnoreCase) ?? false)
			return true;
		
		if (customerContact.PrimaryPhone?.Phone?.StartsWith(SearchString, StringComparison.InvariantCultureIgnoreCase) ?? false)
            return true;

        if (((IAddress?)customerContact.PrimaryAddress)?.FullAddress?.Contains(SearchString, StringComparison.InvariantCultureIgnoreCase) ?? false)
            return true;

        return false;
    }
}
