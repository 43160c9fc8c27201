/*
 * Shows the selected customer's phone numbers from the Fluxor CustomerState and lets the user add,
 * edit, set as primary or delete them. Each saved phone renders as a read-only details row, except
 * the one being edited, which renders as a form, and every unsaved new phone gets its own blank
 * form below. Each action calls the customer phone service behind a loading overlay and shows the
 * outcome in a snackbar. On success, the action changes the selected customer's phone list and
 * dispatches UpdateCustomerAction with that customer. Which phone is in edit mode and which new
 * phones are pending is held only in this component.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Phone;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Phone;
using PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;

public class PhoneNumbersPanel : FluxorComponent
{
    [Inject]
    private IState<CustomerState> CustomerState { get; set; } = null!;

    [Inject]
    private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;

    [Inject]
    private ICustomerPhoneService CustomerPhoneService { get; set; } = null!;

    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;

    /// <summary>
    /// Holds the phone currently in edit mode, matched to the rendered phones by PublicId. Because
    /// it holds a single value, at most one saved phone shows its form at a time.
    /// </summary>
    private IDbPhoneNumber? PhoneToEdit { get; set; } = null;
    /// <summary>
    /// Holds unsaved phones, each rendered as its own PhoneForm. An entry leaves the list on cancel
    /// or after a successful save.
    /// </summary>
    private List<IDbPhoneNumber> NewPhones { get; set; } = [];

    private bool LoadOverlay { get; set; }

    /// <summary>
    /// Read from the store on every access. It is null when no customer is selected, which makes
    /// every handler below return before calling the service.
    /// </summary>
    private Customer? Customer => CustomerState.Value.SelectedCustomer;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "h-100 pa-5");
        builder.AddComponentParameter(2, "Elevation", 8);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)BuildPanelContent);
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(33);
        builder.AddComponentParameter(34, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private void BuildPanelContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "d-flex align-center gap-5");

        builder.OpenComponent<MudText>(6);
        builder.AddComponentParameter(7, "Typo", Typo.body1);
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(9, "Phone Numbers")));
        builder.CloseComponent();

        builder.OpenComponent<MudSpacer>(11);
        builder.CloseComponent();

        builder.OpenComponent<PanelButton>(13);
        builder.AddComponentParameter(14, "ButtonAction", (Action)AddPhone);
        builder.AddComponentParameter(15, "ButtonText", "Add New Phone");
        builder.CloseComponent();

        builder.CloseElement();

        builder.OpenComponent<MudDivider>(17);
        builder.AddComponentParameter(18, "Class", "mt-1 mb-4");
        builder.CloseComponent();

        if (Customer is not null)
        {
            foreach (var phone in Customer.Phones)
            {
                // A phone whose PublicId equals the edit target's renders as a form instead of
                // details. When nothing is being edited, the right side is null.
                if (phone.PublicId != PhoneToEdit?.PublicId)
                {
                    builder.OpenComponent<PhoneDetails>(19);
                    builder.AddComponentParameter(20, "Phone", (IDbPhoneNumber)phone);
                    builder.AddComponentParameter(21, "OnSetPrimaryAsync", (Func<IDbPhoneNumber, Task>)SetPrimary);
                    builder.AddComponentParameter(22, "OnToggleEditMode", (Action<IDbPhoneNumber>)ToggleEditMode);
                    builder.AddComponentParameter(23, "OnRemoveAsync", (Func<IDbPhoneNumber, Task>)Remove);
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<PhoneForm>(24);
                    // The form receives phone.Copy(), not the stored object. Update later sends
                    // only the form's Phone value and takes the ids from the stored entry it finds
                    // by PublicId.
                    builder.AddComponentParameter(25, "Phone", (IDbPhoneNumber)phone.Copy());
                    builder.AddComponentParameter(26, "OnSubmitAsync", (Func<IDbPhoneNumber, Task>)Update);
                    // Cancelling calls the toggle with the same PublicId, which sets PhoneToEdit
                    // back to null and restores the details row.
                    builder.AddComponentParameter(27, "OnCancel", (Action<IDbPhoneNumber>)ToggleEditMode);
                    builder.CloseComponent();
                }
            }
        }

        // New phones are listed after all saved phones and appear even when no customer is
        // selected.
        foreach (var newPhone in NewPhones)
        {
            builder.OpenComponent<PhoneForm>(28);
            builder.AddComponentParameter(29, "Phone", newPhone);
            builder.AddComponentParameter(30, "OnSubmitAsync", (Func<IDbPhoneNumber, Task>)Save);
            builder.AddComponentParameter(31, "OnCancel", (Action<IDbPhoneNumber>)RemoveNewPhone);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Each click appends a fresh CustomerPhone, so several unsaved forms can be open at once.
    /// CustomerPId stays null if no customer is selected. Save does not read it, since Save takes
    /// the id from Customer.
    /// </summary>
    private void AddPhone()
    {
        // - Important: This needs to add a **new** instance of the form to the page.
        var newPhone = new CustomerPhone
        {
            CustomerPId = Customer?.PublicId
        };

        NewPhones.Add(newPhone);
    }

    private void ToggleEditMode(IDbPhoneNumber phoneNumber)
    {
        // A different phone becomes the edit target, while the current target turns edit mode off.
        // For example, with A being edited, passing B selects B, and passing A again clears it.
        PhoneToEdit = PhoneToEdit?.PublicId != phoneNumber.PublicId
            ? phoneNumber
            : null;

        StateHasChanged();
    }

    private void RemoveNewPhone(IDbPhoneNumber phoneNumber)
    {
        NewPhones.Remove(phoneNumber);
        StateHasChanged();
    }

    /// <summary>
    /// Adds an unsaved phone through the service. Only the entered Phone text and the customer's
    /// PublicId are sent. The phone appended to the customer is the one returned in the response,
    /// not the form's object.
    /// </summary>
    private async Task Save(IDbPhoneNumber phoneNumber)
    {
        if (Customer is null)
        {
            return;
        }

        // The overlay goes up before the await and comes down after it whatever the result, so a
        // failed call never leaves it showing.
        LoadOverlay = true;
        StateHasChanged();

        var request = new CreateCustomerPhoneRequest
        {
            CustomerPId = Customer.PublicId,
            Phone = phoneNumber.Phone
        };

        var response = await CustomerPhoneService.Add(request);

        SnackbarErrorHandler.ShowResult(response, "Phone Added");

        LoadOverlay = false;
        StateHasChanged();

        // On failure the form stays in NewPhones with its input, so the user can retry or cancel.
        if (!response.Succeeded)
        {
            return;
        }

        // - Remove NewPhone from the list.
        NewPhones.Remove(phoneNumber);

        // - Add the new phone to the customer phone list.
        Customer.Phones.Add(response.Data!);

        // - Update the state.
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }

    /// <summary>
    /// Saves the edited Phone value for an existing phone, then replaces that phone in the list
    /// with the one the response returns, matched by PublicId.
    /// </summary>
    private async Task Update(IDbPhoneNumber phoneNumber)
    {
        if (Customer is null)
        {
            return;
        }

        var currentAddress = Customer
            .Phones
            .FirstOrDefault(x => x.PublicId == phoneNumber.PublicId);

        // If the phone is no longer in the customer's list, edit mode ends without a service call.
        if (currentAddress is null)
        {
            PhoneToEdit = null;
            return;
        }

        LoadOverlay = true;
        StateHasChanged();

        var request = new UpdateCustomerPhoneRequest
        {
            CustomerPhonePId = currentAddress.PublicId,
            CustomerPId = currentAddress.CustomerPId,
            Phone = phoneNumber.Phone
        };

        var response = await CustomerPhoneService.Update(request);

        SnackbarErrorHandler.ShowResult(response, "Phone Updated");

        LoadOverlay = false;
        StateHasChanged();

        // On failure PhoneToEdit keeps its value, so the form stays open for another attempt.
        if (!response.Succeeded)
        {
            return;
        }

        // - Remove PhoneToEdit from state.
        PhoneToEdit = null;
        
        // - Update the phone that was updated.
        Customer.Phones.Replace(x => x.PublicId == response.Data.PublicId, response.Data);
        
        // - Update the state.
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }

    
    /// <summary>
    /// Makes the given phone the customer's primary one. On success, the list returned in the
    /// response replaces Customer.Phones as a whole rather than one entry being changed.
    /// </summary>
    private async Task SetPrimary(IDbPhoneNumber phoneNumber)
    {
        if (Customer is null)
        {
            return;
        }

        var currentPhone = Customer
            .Phones
            .FirstOrDefault(x => x.PublicId == phoneNumber.PublicId);
        
        // A missing phone, or one that is already primary, needs no request, so the method ends
        // edit mode and returns.
        if (currentPhone is null || currentPhone.IsPrimary)
        {
            PhoneToEdit = null;
            return;
        }
        
        LoadOverlay = true;
        StateHasChanged();

        var request = new SetPrimaryCustomerPhoneRequest(
                CustomerPId: currentPhone.CustomerPId,
                CustomerPhonePId: currentPhone.PublicId);

        var response = await CustomerPhoneService.SetPrimary(request);

        SnackbarErrorHandler.ShowResult(response, "Phones Updated");

        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
        {
            return;
        }
        
        // - Replace the list.
        Customer.Phones = response.Data!;
        
        // - Update the state.
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }
    
    /// <summary>
    /// Deletes a phone through the service and, only after success, removes every entry with its
    /// PublicId from the customer's list.
    /// </summary>
    private async Task Remove(IDbPhoneNumber phoneNumber)
    {
        if (Customer is null)
        {
            return;
        }

        var currentPhone = Customer
            .Phones
            .FirstOrDefault(x => x.PublicId == phoneNumber.PublicId);
        
        // A phone that is already gone from the list is not sent for deletion, and edit mode is
        // cleared.
        if (currentPhone is null)
        {
            PhoneToEdit = null;
            return;
        }
        
        LoadOverlay = true;
        StateHasChanged();

        var request = new DeleteCustomerPhoneRequest(
            CustomerPId: currentPhone.CustomerPId,
            CustomerPhonePId: currentPhone.PublicId);

        var response = await CustomerPhoneService.Delete(request);

        SnackbarErrorHandler.ShowResult(response, "Phone Deleted");

        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
        {
            return;
        }
        
        // - Remove the Phone from the list.
        Customer.Phones.RemoveAll(x => x.PublicId == currentPhone.PublicId);
        
        // - Update the state.
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }
}
