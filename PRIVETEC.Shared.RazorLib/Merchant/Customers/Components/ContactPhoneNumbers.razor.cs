/*
 * Lets a user view, add, edit, mark as primary and delete the phone numbers of one customer
 * contact. The render loop shows each stored phone as a details row, except the one whose PublicId
 * matches PhoneToEdit, which shows as an edit form. After those come one form per unsaved entry in
 * NewPhones. Save, Update, SetPrimary and Remove all follow the same path: return early without a
 * selected customer, show the overlay around the phone service call and report the result in a
 * snackbar. On success each one changes Contact, writes it back into the customer's contacts and
 * dispatches UpdateCustomerAction; on failure local lists stay as they were.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact.Phone;
using PRIVETEC.Shared.Phone;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;

public class ContactPhoneNumbers : FluxorComponent
{
    /// <summary>
    /// The handlers below change this object in place, and its Phones list is what the render loop
    /// reads.
    /// </summary>
    [Parameter, EditorRequired] public CustomerContact Contact { get; set; }
    /// <summary>
    /// Only one stored phone is edited at a time, and it is matched by PublicId rather than by
    /// reference.
    /// </summary>
    private IDbPhoneNumber? PhoneToEdit { get; set; }
    /// <summary>
    /// Drafts not yet sent to the service; each one renders as its own form until it is saved or
    /// cancelled.
    /// </summary>
    private List<IDbPhoneNumber> NewPhones { get; set; } = [];
    private bool LoadOverlay { get; set; }
    /// <summary>
    /// Read from the store on every access; when it is null, every service handler returns without
    /// doing anything.
    /// </summary>
    private Customer? Customer => CustomerState.Value.SelectedCustomer;

    [Inject] private IState<CustomerState> CustomerState { get; set; } = null!;
    [Inject] private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
    [Inject] private ICustomerContactPhoneService CustomerContactPhoneService { get; set; } = null!;
    [Inject] private IDispatcher Dispatcher { get; set; }

    private void AddPhone()
    {
        var newPhone = new CustomerContactPhone
        {
            ContactPId = Contact.PublicId
        };

        NewPhones.Add(newPhone);
    }

    private void ToggleEditMode(IDbPhoneNumber phoneNumber)
    {
        // Works as a toggle: while editing A, passing A again (say, from the form's OnCancel)
        // closes editing, while passing B switches editing to B.
        PhoneToEdit = phoneNumber.PublicId != PhoneToEdit?.PublicId ? phoneNumber : null;

        StateHasChanged();
    }

    private void RemoveNewPhone(IDbPhoneNumber phoneNumber)
    {
        NewPhones.Remove(phoneNumber);

        StateHasChanged();
    }

    private async Task Save(IDbPhoneNumber phoneNumber)
    {
        if (Customer is null)
            return;

        // Set and rendered before the await so the overlay is visible while the call runs.
        LoadOverlay = true;
        StateHasChanged();

        var request = new CreateCustomerContactPhoneRequest
        {
            ContactPId = Contact.PublicId,
            Phone = phoneNumber.Phone
        };

        var response = await CustomerContactPhoneService.Add(request);

        // Called for both outcomes; the text given is the one used on success.
        SnackbarErrorHandler.ShowResult(response, "Phone Added");

        LoadOverlay = false;
        StateHasChanged();

        // A failed add keeps the draft form open so the user can try again.
        if (!response.Succeeded)
            return;

        NewPhones.Remove(phoneNumber);

        // Adds the phone returned by the service, not the local draft.
        Contact.Phones.Add(response.Data);
        // Writes the changed contact back into the customer, then dispatches so store subscribers
        // see the new phone.
        Customer.Contacts.Replace(x => x.PublicId == Contact.PublicId,
            Contact);

        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }

    private async Task Update(IDbPhoneNumber phoneNumber)
    {
        if (Customer is null)
            return;

        // The stored phone supplies the ids for the request, while the submitted value supplies
        // only the new Phone.
        var currentPhone = Contact.Phones.FirstOrDefault(x => x.PublicId == phoneNumber.PublicId);

        // If the phone is no longer on the contact, editing closes and no request is sent.
        if (currentPhone is null)
        {
            PhoneToEdit = null;
            return;
        }

        LoadOverlay = true;
        StateHasChanged();

        var request = new UpdateCustomerContactPhoneRequest
        {
            ContactPhonePId = currentPhone.PublicId,
            ContactPId = currentPhone.ContactPId,
            Phone = phoneNumber.Phone
        };

        var response = await CustomerContactPhoneService.Update(request);

        SnackbarErrorHandler.ShowResult(response, "Phone Updated");

        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
            return;

        // Editing closes only on success, so a failed update leaves the form open.
        PhoneToEdit = null;

        Contact.Phones.Replace(x => x.PublicId == response.Data.PublicId, response.Data);

        Customer.Contacts.Replace(x => x.PublicId == Contact.PublicId,
            Contact);

        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }

    private async Task SetPrimary(IDbPhoneNumber phoneNumber)
    {
        if (Customer is null)
            return;

        var currentPhone = Contact.Phones.FirstOrDefault(x => x.PublicId == phoneNumber.PublicId);

        // A phone that is already primary needs no request, so the editor just closes.
        if (currentPhone is null || currentPhone.IsPrimary)
        {
            PhoneToEdit = null;
            return;
        }

        LoadOverlay = true;
        StateHasChanged();

        var request = new SetPrimaryCustomerContactPhoneRequest(currentPhone.ContactPId, currentPhone.PublicId);

        var response = await CustomerContactPhoneService.SetPrimary(request);

        SnackbarErrorHandler.ShowResult(response, "Phones Updated");

        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
            return;

        // Replaces the whole list with the returned one, so every phone's IsPrimary flag comes
        // from the response rather than being patched locally.
        Contact.Phones = response.Data;

        Customer.Contacts.Replace(x => x.PublicId == Contact.PublicId,
            Contact);

        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }

    private async Task Remove(IDbPhoneNumber phoneNumber)
    {
        if (Customer is null)
            return;

        var currentPhone = Contact.Phones.FirstOrDefault(x => x.PublicId == phoneNumber.PublicId);

        if (currentPhone is null)
        {
            PhoneToEdit = null;
            return;
        }

        LoadOverlay = true;
        StateHasChanged();

        var request = new DeleteCustomerContactPhoneRequest(currentPhone.ContactPId, currentPhone.PublicId);

        var response = await CustomerContactPhoneService.Delete(request);

        SnackbarErrorHandler.ShowResult(response, "Phone Deleted");

        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
            return;

        // Removes every entry with this PublicId, using the id of the stored phone found above.
        Contact.Phones.RemoveAll(x => x.PublicId == currentPhone.PublicId);

        Customer.Contacts.Replace(x => x.PublicId == Contact.PublicId,
            Contact);

        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "mb-12");
        __builder.OpenComponent<global::MudBlazor.MudText>(2);
        __builder.AddComponentParameter(3, "Class", "mb-3");
     __builder.AddComponentParameter(4, "Typo", global::MudBlazor.Typo.body1);
     __builder.AddAttribute(5, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
      __builder2.AddMarkupContent(6, "\n        Phone Numbers\n    ");
     }
     ));
     __builder.CloseComponent();
     __builder.AddMarkupContent(7, "\n\n    ");
     __builder.OpenComponent<global::MudBlazor.MudDivider>(8);
     __builder.AddComponentParameter(9, "Class", "mt-1 mb-2");
     __builder.CloseComponent();
     // Stored phones render first; the one being edited becomes a form and the rest become details
     // rows.
     foreach (var c in Contact.Phones)
    {
        if (c.PublicId != PhoneToEdit?.PublicId)
        {
            __builder.OpenComponent<global::PRIVETEC.Shared.RazorLib.Merchant.Customers.Components.PhoneDetails>(10);
            __builder.AddComponentParameter(11, "Phone", (global::PRIVETEC.Shared.Phone.IDbPhoneNumber)(c));
            __builder.AddComponentParameter(12, "OnSetPrimaryAsync", (new Func<IDbPhoneNumber, Task>(SetPrimary)));
            __builder.AddComponentParameter(13, "OnToggleEditMode", (new Action<IDbPhoneNumber>(ToggleEditMode)));
            __builder.AddComponentParameter(14, "OnRemoveAsync", (new Func<IDbPhoneNumber, Task>(Remove)));
            __builder.CloseComponent();
        }      
        else
        {
            __builder.OpenComponent<global::PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms.PhoneForm>(15);
            // The form receives c.Copy() rather than c, and Update then looks the stored phone up
            // again by PublicId.
            __builder.AddComponentParameter(16, "Phone", (global::PRIVETEC.Shared.Phone.IDbPhoneNumber)(c.Copy()));
            __builder.AddComponentParameter(17, "OnSubmitAsync", (new Func<IDbPhoneNumber, Task>(Update)));
            __builder.AddComponentParameter(18, "OnCancel", (new Action<IDbPhoneNumber>(ToggleEditMode)));
            __builder.CloseComponent();
        }
    }
     // Draft forms come after the stored phones; submitting one calls Save and cancelling it calls
     // RemoveNewPhone.
     foreach (var p in NewPhones)
    {
        __builder.OpenComponent<global::PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms.PhoneForm>(19);
        __builder.AddComponentParameter(20, "Phone", (global::PRIVETEC.Shared.Phone.IDbPhoneNumber)(p));
        __builder.AddComponentParameter(21, "OnSubmitAsync", (new Func<IDbPhoneNumber, Task>(Save)));
        __builder.AddComponentParameter(22, "OnCancel", (new Action<IDbPhoneNumber>(RemoveNewPhone)));
        __builder.CloseComponent();
    }
     __builder.OpenComponent<global::PRIVETEC.Shared.RazorLib.Merchant.Customers.Components.PanelButton>(23);
     __builder.AddComponentParameter(24, "ButtonAction", (new Action(AddPhone)));
     __builder.AddComponentParameter(25, "ButtonText", "Add New Phone");
     __builder.CloseComponent();
     __builder.CloseElement();
     __builder.AddMarkupContent(26, "\n\n");
     // Rendered outside the div and driven by LoadOverlay, which the handlers set around each
     // service call.
     __builder.OpenComponent<global::PRIVETEC.Shared.RazorLib.Shared.Components.LoadingOverlay>(27);
     __builder.AddComponentParameter(28, "Loading", LoadOverlay);
     __builder.CloseComponent();
    }
}
