/*
 * Manages the addresses of the customer currently selected in the Fluxor store: unsaved draft
 * addresses, one address in edit mode at a time, and the save, update, set-primary and delete
 * operations. Each server operation follows the same sequence: show the overlay, call the address
 * service, report the result in a snackbar, hide the overlay, and on success only, change the
 * selected customer in place. It then dispatches UpdateCustomerAction with that customer so the
 * store holds the change. On failure, local lists and edit mode stay as they were.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Address;
using Fluxor;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;

public partial class AddressesPanel
{
    [Inject] private IState<CustomerState> CustomerState { get; set; } = null!;
    [Inject] private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
    [Inject] private ICustomerAddressService CustomerAddressService { get; set; } = null!;
    [Inject] private IDispatcher Dispatcher { get; set; } = null!;

    /// <summary>
    /// The address whose editor is open, matched by PublicId, so at most one is open.
    /// </summary>
    private IDbAddress? AddressToEdit { get; set; }
    /// <summary>
    /// Reset to null on every edit-mode toggle.
    /// </summary>
    private IDbAddress? AddressToEditCopy { get; set; }
    /// <summary>
    /// Drafts not yet sent to the server; an entry leaves the list only through RemoveNewAddress or
    /// a successful Save.
    /// </summary>
    private List<IDbAddress> NewAddresses { get; set; } = [];

    private bool LoadOverlay { get; set; } = false;
    
    /// <summary>
    /// Read from the store on each access, so it is null when no customer is selected; every
    /// operation checks this first.
    /// </summary>
    private Customer? Customer => CustomerState.Value.SelectedCustomer;

    private void AddAddress()
    {
        // With no customer selected, the draft gets a null CustomerPId; Save sends the selected
        // customer's PublicId instead.
        var newAddress = new CustomerAddress
        {
            CustomerPId = Customer?.PublicId
        };

        NewAddresses.Add(newAddress);
    }

    private void ToggleEditMode(IDbAddress address)
    {
        // Toggling the address that is already open closes the editor; toggling any other address
        // switches the editor to it.
        AddressToEdit = address.PublicId == AddressToEdit?.PublicId ? null : address;
        AddressToEditCopy = null;

        StateHasChanged();
    }
    
    private void RemoveNewAddress(IDbAddress address)
    {
        NewAddresses.Remove(address);

        StateHasChanged();
    }

    private async Task Save(IDbAddress address)
    {
        if (Customer is null)
        {
            return;
        }

        // Rendered before the await so the overlay is visible while the call runs.
        LoadOverlay = true;
        StateHasChanged();

        var request = new CreateCustomerAddressRequest
        {
            CustomerPId = Customer.PublicId,
            Street1 = address.Street1,
            Street2 = address.Street2,
            City = address.City,
            State = address.State,
            Zipcode = address.Zipcode,
            Country = address.Country
        };

        var response = await CustomerAddressService.Add(request);
        
        // The snackbar and the overlay reset run whether or not the call succeeded.
        SnackbarErrorHandler.ShowResult(response, "Address Added");

        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
        {
            return;
        }
        
        // The draft is swapped for the server-returned address, which carries the server's
        // identifiers.
        NewAddresses.Remove(address);
        Customer.Addresses.Add(response.Data);
        
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }

    private async Task Update(IDbAddress address)
    {
        if (Customer is null)
        {
            return;
        }

        // The passed address holds the edited values, and the stored entry supplies the
        // identifiers for the request. If the entry is no longer in the list, the editor just
        // closes.
        var currentAddress = Customer.Addresses.FirstOrDefault(x => x.PublicId == address.PublicId);

        if (currentAddress is null)
        {
            AddressToEdit = null;

            return;
        }
        
        LoadOverlay = true;
        StateHasChanged();

        var request = new UpdateCustomerAddressRequest
        {
            CustomerAddressPId = currentAddress.PublicId, 
            CustomerPId = currentAddress.CustomerPId,
            Street1 = address.Street1,
            Street2 = address.Street2,
            City = address.City,
            State = address.State,
            Zipcode = address.Zipcode,
            Country = address.Country
        };

        var response = await CustomerAddressService.Update(request);
        
        SnackbarErrorHandler.ShowResult(response, "Address Updated");

        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
        {
            return;
        }

        // The editor closes only on success, so a failed update leaves the user's edits open.
        AddressToEdit = null;
        Customer.Addresses.Replace(x => x.PublicId == response.Data.PublicId, response.Data);
        
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }

    private async Task SetPrimary(IDbAddress address)
    {
        if (Customer is null)
        {
            return;
        }
        
        var currentAddress = Customer.Addresses.FirstOrDefault(x => x.PublicId == address.PublicId);

        // An address that is already primary needs no request.
        if (currentAddress is null || currentAddress.IsPrimary)
        {
            AddressToEdit = null;

            return;
        }
        
        LoadOverlay = true;
        StateHasChanged();

        var request = new SetPrimaryCustomerAddressRequest(currentAddress.CustomerPId, currentAddress.PublicId);
        
        var response = await CustomerAddressService.SetPrimary(request);
        
        SnackbarErrorHandler.ShowResult(response, "Addresses Updated");

        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
        {
            return;
        }

        // Takes the server's full list, so every entry's primary flag comes from the server rather
        // than being toggled locally.
        Customer.Addresses = response.Data;
        
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }

    private async Task Remove(IDbAddress address)
    {
        if (Customer is null)
        {
            return;
        }
        
        var currentAddress = Customer.Addresses.FirstOrDefault(x => x.PublicId == address.PublicId);
        
        if (currentAddress is null)
        {
            AddressToEdit = null;

            return;
        }
        
        LoadOverlay = true;
        StateHasChanged();

        var request = new DeleteCustomerAddressRequest(currentAddress.CustomerPId, currentAddress.PublicId);
        var response = await CustomerAddressService.Delete(request);
        
        SnackbarErrorHandler.ShowResult(response, "Address Deleted");

        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
        {
            return;
        }
        
        // Removes by the stored entry's PublicId, using the same match as the lookup above.
        Customer.Addresses.RemoveAll(x => x.PublicId == currentAddress.PublicId);
        
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }
}
