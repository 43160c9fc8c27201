/*
 * Shows a customer contact's addresses, with the render tree built by hand in BuildRenderTree.
 * Each saved address appears as read-only details, except the one being edited, which appears as a
 * form. Unsaved drafts stay in a local list until the service accepts them. Save, Update,
 * SetPrimary and Remove follow the same steps: return early if no customer is selected, show the
 * overlay, call the address service and report the result in a snackbar. On success they also
 * change Contact.Addresses, put the contact back into the selected customer's Contacts and
 * dispatch UpdateCustomerAction, so the Fluxor store holds the new customer.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact.Address;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;

public class ContactAddresses : FluxorComponent
{
    [Inject] private IState<CustomerState> CustomerState { get; set; } = null!;
    [Inject] private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
    [Inject] private ICustomerContactAddressService CustomerContactAddressService { get; set; } = null!;
    [Inject] private IDispatcher Dispatcher { get; set; } = null!;

    [Parameter] [EditorRequired] public required CustomerContact Contact { get; set; }

    /// <summary>
    /// Draft addresses not yet saved. Each one renders as an AddressForm and leaves the list on
    /// cancel or on a successful Save.
    /// </summary>
    private List<IDbAddress> NewAddresses { get; set; } = new();
    
    /// <summary>
    /// The saved address currently shown as a form, matched by PublicId. Only one address can be in
    /// edit mode at a time.
    /// </summary>
    private IDbAddress? AddressToEdit { get; set; } = null;

    /// <summary>
    /// Holds the Copy() result handed to the edit form. It is created on the first render of the
    /// edit row and cleared by ToggleEditMode, so each new edit starts from a fresh copy.
    /// </summary>
    private IDbAddress? AddressToEditCopy { get; set; } = null;
    
    private bool LoadOverlay { get; set; }

    /// <summary>
    /// Null when no customer is selected; every service handler returns early in that case.
    /// </summary>
    private Customer? Customer => CustomerState.Value.SelectedCustomer;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are tied to source positions, not to items, so the same numbers repeat
        // for every item in the loops below.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mb-12");

        builder.OpenComponent<MudText>(2);
        builder.AddComponentParameter(3, "Class", "mb-3");
        builder.AddComponentParameter(4, "Typo", Typo.body1);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
        {
            content.AddMarkupContent(6, "Addresses");
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudDivider>(8);
        builder.AddComponentParameter(9, "Class", "mt-1 mb-2");
        builder.CloseComponent();

        // When nothing is being edited, AddressToEdit?.PublicId is null, so every address with a
        // PublicId renders as AddressDetails.
        foreach (var address in Contact.Addresses)
        {
            if (address.PublicId != AddressToEdit?.PublicId)
            {
                builder.OpenComponent<AddressDetails>(10);
                builder.AddComponentParameter(11, "Address", (IDbAddress)address);
                builder.AddComponentParameter(12, "OnSetPrimaryAsync", new Func<IDbAddress, Task>(SetPrimary));
                builder.AddComponentParameter(13, "OnToggleEditMode", new Action<IDbAddress>(ToggleEditMode));
                builder.AddComponentParameter(14, "OnRemoveAsync", new Func<IDbAddress, Task>(Remove));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<AddressForm>(15);
                // The ??= keeps the same copy across re-renders, such as those caused by the
                // overlay, so the form keeps the user's edits.
                builder.AddComponentParameter(16, "Address", AddressToEditCopy ??= (IDbAddress)address.Copy());
                builder.AddComponentParameter(17, "OnSubmitAsync", new Func<IDbAddress, Task>(Update));
                builder.AddComponentParameter(18, "OnCancel", new Action<IDbAddress>(ToggleEditMode));
                builder.CloseComponent();
            }
        }

        foreach (var newAddress in NewAddresses)
        {
            builder.OpenComponent<AddressForm>(19);
            builder.AddComponentParameter(20, "Address", newAddress);
            builder.AddComponentParameter(21, "OnSubmitAsync", new Func<IDbAddress, Task>(Save));
            builder.AddComponentParameter(22, "OnCancel", new Action<IDbAddress>(RemoveNewAddress));
            builder.CloseComponent();
        }

        builder.OpenComponent<PanelButton>(23);
        builder.AddComponentParameter(24, "ButtonAction", new Action(AddAddress));
        builder.AddComponentParameter(25, "ButtonText", "Add New Address");
        builder.CloseComponent();

        builder.CloseElement();

        // The overlay sits outside the div and only reflects LoadOverlay, which the handlers set
        // around each service call.
        builder.OpenComponent<LoadingOverlay>(27);
        builder.AddComponentParameter(28, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private void AddAddress()
    {
        // The draft is tagged with the contact's PublicId; Save reads that id from Contact
        // instead.
        var address = new CustomerContactAddress
        {
            ContactPId = Contact.PublicId
        };
        NewAddresses.Add(address);
    }
    private void ToggleEditMode(IDbAddress address)
    {
        // Works as a toggle. Clicking address A while nothing is edited gives A, clicking A again
        // gives null, and clicking B while A is edited switches to B. The copy is always reset.
        AddressToEdit = AddressToEdit?.PublicId != address.PublicId ? address : null;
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
        
        LoadOverlay = true;
        // The component renders before the await, so the overlay is visible while the request is
        // pending.
        StateHasChanged();
        
        var request = new CreateCustomerContactAddressRequest
        {
            ContactPId = Contact.PublicId,
            Street1 = address.Street1,
            Street2 = address.Street2,
            City = address.City,
            State = address.State,
            Zipcode = address.Zipcode,
            Country = address.Country
        };

        var response = await CustomerContactAddressService
            .Add(request);

        SnackbarErrorHandler
            .ShowResult(response, "Address Added");
        LoadOverlay = false;
        StateHasChanged();
        
        // On failure the draft stays in NewAddresses, so the user can correct it and submit again.
        if (!response.Succeeded)
        {
            return;
        }
        
        NewAddresses.Remove(address);
        
        // Adds the saved address returned by the service rather than the draft, and assumes Data
        // is set on success.
        Contact.Addresses.Add(response.Data!);
        
        // Writes the changed contact back into the customer by PublicId before dispatching, so the
        // store sees the new address.
        Customer.Contacts.Replace(x => x.PublicId == Contact.PublicId, Contact);
        
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }
    private async Task Update(IDbAddress address)
    {
        if (Customer is null)
        {
            return;
        }
        
        // The stored address is looked up by the form copy's PublicId. Only the field values come
        // from the copy, while both ids come from the stored entry.
        var currentAddress = Contact.Addresses
            .FirstOrDefault(x => x.PublicId == address.PublicId);

        if (currentAddress is null)
        {
            // If the address no longer exists, edit mode is cleared and no request is sent.
            AddressToEdit = null;
            return;
        }
        
        LoadOverlay = true;
        StateHasChanged();
        
        var request = new UpdateCustomerContactAddressRequest
        {
            ContactAddressPId = currentAddress.PublicId,
            ContactPId = currentAddress.ContactPId,
            Street1 = address.Street1,
            Street2 = address.Street2,
            City = address.City,
            State = address.State,
            Zipcode = address.Zipcode,
            Country = address.Country
        };

        var response = await CustomerContactAddressService
            .Update(request);
        
        SnackbarErrorHandler.ShowResult(response, "Address Updated");
        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
        {
            return;
        }
        
        // Edit mode ends only on success; after a failure the form stays open with the user's
        // changes.
        AddressToEdit = null;
        // Swaps in the address returned by the service, matched by its PublicId.
        Contact.Addresses.Replace(x => x.PublicId == response.Data!.PublicId, response.Data!);
        Customer.Contacts.Replace(x => x.PublicId == Contact.PublicId, Contact);
        
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }
    private async Task SetPrimary(IDbAddress address)
    {
        if (Customer is null)
        {
            return;
        }
        
        var currentAddress = Contact.Addresses.FirstOrDefault(x => x.PublicId == address.PublicId);

        // An address that is already primary sends no request.
        if (currentAddress is null || currentAddress.IsPrimary)
        {
            AddressToEdit = null;
            return;
        }
        
        LoadOverlay = true;
        StateHasChanged();
        
        var request = new SetPrimaryCustomerContactAddressRequest(currentAddress.ContactPId, currentAddress.PublicId);
        
        var response = await CustomerContactAddressService
            .SetPrimary(request);
        
        SnackbarErrorHandler.ShowResult(response, "Addresses Updated");
        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
        {
            return;
        }

        // Replaces the whole list with the returned one rather than patching one entry, so every
        // address's IsPrimary value comes from the response.
        Contact.Addresses = response.Data!;
        
        Customer.Contacts.Replace(x => x.PublicId == Contact.PublicId, Contact);
        
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }
    private async Task Remove(IDbAddress address)
    {
        if (Customer is null)
        {
            return;
        }
        
        var currentAddress = Contact.Addresses
            .FirstOrDefault(x => x.PublicId == address.PublicId);

        // If the address is already gone, nothing is sent to the service.
        if (currentAddress is null)
        {
            AddressToEdit = null;
            return;
        }
        
        LoadOverlay = true;
        StateHasChanged();
        
        var request = new DeleteCustomerContactAddressRequest(currentAddress.ContactPId, currentAddress.PublicId);
        
        var response = await CustomerContactAddressService
            .Delete(request);
        
        SnackbarErrorHandler.ShowResult(response, "Address Deleted");
        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
        {
            return;
        }
        
        // Removed by PublicId only after the service confirms the delete; on failure the address
        // stays visible.
        Contact.Addresses.RemoveAll(x => x.PublicId == currentAddress.PublicId);
        Customer.Contacts.Replace(x => x.PublicId == Contact.PublicId, Contact);
        
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }
}
