/*
 * Renders one contact's email addresses and saves changes to them through
 * CustomerContactEmailService. Each saved email appears as a read-only EmailDetails row, or as an
 * EmailForm when it is the one being edited. Unsaved new emails get their own forms, and a button
 * adds more blank ones. Each service handler shows a loading overlay during the call and reports
 * the result through the snackbar handler. On success it changes Contact, writes the contact back
 * into the selected customer's Contacts and dispatches UpdateCustomerAction so the Fluxor store
 * holds the new customer. EmailToEdit and NewEmails are local state that decide which rows render
 * as forms.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Email;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact.Email;
using PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;

public class ContactEmailAddresses : FluxorComponent
{
    /// <summary>
    /// Supplies SelectedCustomer, which the service handlers patch and dispatch back to the store.
    /// </summary>
    [Inject] private IState<CustomerState> CustomerState { get; set; } = null!;
    [Inject] private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
    [Inject] private ICustomerContactEmailService CustomerContactEmailService { get; set; } = null!;
    [Inject] private IDispatcher Dispatcher { get; set; } = null!;

    /// <summary>
    /// Changed in place after successful service calls; its Emails list drives the first render
    /// loop.
    /// </summary>
    [Parameter, EditorRequired] public CustomerContact Contact { get; set; } = null!;

    /// <summary>
    /// Unsaved emails, one EmailForm each; an entry leaves the list on cancel or after a successful
    /// save.
    /// </summary>
    private List<IDbEmailAddress> NewEmails { get; set; } = [];

    /// <summary>
    /// At most one saved email is in edit mode, matched by PublicId rather than by reference; null
    /// leaves every saved email as a details row.
    /// </summary>
    private IDbEmailAddress? EmailToEdit { get; set; }
    /// <summary>
    /// Bound to the LoadingOverlay; set true before each service await and false once a response
    /// arrives.
    /// </summary>
    private bool LoadOverlay { get; set;  }

    /// <summary>
    /// Null when no customer is selected, and then every service handler returns without doing
    /// anything.
    /// </summary>
    private Customer? Customer => CustomerState.Value.SelectedCustomer;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mb-12");

        builder.OpenComponent<MudText>(2);
        builder.AddComponentParameter(3, "Class", "mb-3");
        builder.AddComponentParameter(4, "Typo", Typo.body1);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
            content.AddMarkupContent(6, "\n        Email\n    ")));
        builder.CloseComponent();

        builder.AddMarkupContent(7, "\n\n    ");

        builder.OpenComponent<MudDivider>(8);
        builder.AddComponentParameter(9, "Class", "mt-1 mb-2");
        builder.CloseComponent();

        foreach (var email in Contact.Emails)
        {
            // When EmailToEdit is null, the right side is null, so every saved email renders as
            // details.
            if (email.PublicId != EmailToEdit?.PublicId)
            {
                builder.OpenComponent<EmailDetails>(10);
                builder.AddComponentParameter(11, "Email", (IDbEmailAddress)email);
                builder.AddComponentParameter(12, "OnSetPrimaryAsync", new Func<IDbEmailAddress, Task>(SetPrimary));
                builder.AddComponentParameter(13, "OnToggleEditMode", new Action<IDbEmailAddress>(ToggleEditMode));
                builder.AddComponentParameter(14, "OnRemoveAsync", new Func<IDbEmailAddress, Task>(Remove));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<EmailForm>(15);
                // Submitting goes to Update, which finds the stored entry by PublicId. Cancel
                // reuses ToggleEditMode, which clears EmailToEdit because the ids match.
                builder.AddComponentParameter(16, "Email", email.Copy());
                builder.AddComponentParameter(17, "OnSubmitAsync", new Func<IDbEmailAddress, Task>(Update));
                builder.AddComponentParameter(18, "OnCancel", new Action<IDbEmailAddress>(ToggleEditMode));
                builder.CloseComponent();
            }
        }

        foreach (var newEmail in NewEmails)
        {
            builder.OpenComponent<EmailForm>(19);
            // Save and RemoveNewEmail remove whatever instance the form hands back from NewEmails.
            builder.AddComponentParameter(20, "Email", newEmail);
            builder.AddComponentParameter(21, "OnSubmitAsync", new Func<IDbEmailAddress, Task>(Save));
            builder.AddComponentParameter(22, "OnCancel", new Action<IDbEmailAddress>(RemoveNewEmail));
            builder.CloseComponent();
        }

        builder.OpenComponent<PanelButton>(23);
        builder.AddComponentParameter(24, "ButtonAction", new Action(AddEmail));
        builder.AddComponentParameter(25, "ButtonText", "Add New Email");
        builder.CloseComponent();

        builder.CloseElement();

        builder.AddMarkupContent(26, "\n\n");

        // Sits outside the div and covers the component while LoadOverlay is true.
        builder.OpenComponent<LoadingOverlay>(27);
        builder.AddComponentParameter(28, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    /// <summary>
    /// Creates a local email tied to this contact's PublicId. Nothing reaches the server until its
    /// form is submitted to Save.
    /// </summary>
    private void AddEmail()
    {
        var newEmail = new CustomerContactEmail
        {
            ContactPId = Contact.PublicId
        };
        
        NewEmails.Add(newEmail);
    }

    private void ToggleEditMode(IDbEmailAddress emailAddress)
    {
        // Editing a different email, or none, switches edit mode to this one, and toggling the
        // same email again clears it. For example, with A in edit mode, toggling B selects B, and
        // toggling B again sets null.
        EmailToEdit = EmailToEdit?.PublicId != emailAddress.PublicId ? emailAddress : null;
        StateHasChanged();
    }

    private void RemoveNewEmail(IDbEmailAddress emailAddress)
    {
        NewEmails.Remove(emailAddress);
        StateHasChanged();
    }
    
    private async Task Save(IDbEmailAddress emailAddress)
    {
        if (Customer is null)
            return;
        
        // The overlay is rendered before the await so it shows for the whole call.
        LoadOverlay = true;
        StateHasChanged();

        var request = new CreateCustomerContactEmailRequest
        {
            ContactPId = Contact.PublicId,
            Email = emailAddress.Email
        };
        
        var response = await CustomerContactEmailService.Add(request);
        SnackbarErrorHandler.ShowResult(response, "Email Added");
        LoadOverlay = false;
        StateHasChanged();
        
        // On failure the new form stays in NewEmails with its text, so the user can retry.
        if(!response.Succeeded)
            return;
        
        NewEmails.Remove(emailAddress);
        // The server's returned email is added, not the local draft, so it carries the server's
        // id.
        Contact.Emails.Add(response.Data);
        // Writes the changed contact into the customer's list by PublicId before dispatching, so
        // the store receives the new emails.
        Customer.Contacts.Replace(x => x.PublicId == Contact.PublicId, Contact);
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }

    private async Task Update(IDbEmailAddress emailAddress)
    {
        if (Customer is null)
            return;

        // If the email is no longer in the contact's list, edit mode is closed and no request is
        // sent.
        var customerEmail = Contact.Emails
            .FirstOrDefault(x => x.PublicId == emailAddress.PublicId);
        
        if (customerEmail is null)
        {
            EmailToEdit = null;
            return;
        }

        LoadOverlay = true;
        StateHasChanged();
        
        var request = new UpdateCustomerContactEmailRequest
        {
            ContactEmailPId = customerEmail.PublicId,
            ContactPId = customerEmail.ContactPId,
            Email = emailAddress.Email
        };
        
        var response = await CustomerContactEmailService.Update(request);
        SnackbarErrorHandler.ShowResult(response, "Email Updated");
        LoadOverlay = false;
        StateHasChanged();
        
        if (!response.Succeeded)
            return;

        // Edit mode is cleared only on success, so a failed update leaves the form open.
        EmailToEdit = null;
        
        Contact.Emails.Replace(x => x.PublicId == response.Data.PublicId, response.Data);
        Customer.Contacts.Replace(x => x.PublicId == Contact.PublicId, Contact);
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }

    private async Task SetPrimary(IDbEmailAddress emailAddress)
    {
        if (Customer is null)
            return;
        
        var customerEmail = Contact.Emails
            .FirstOrDefault(x => x.PublicId == emailAddress.PublicId);
        
        // Skips the call when the email is already primary, because there is nothing to change.
        if (customerEmail is null || customerEmail.IsPrimary)
        {
            EmailToEdit = null;
            return;
        }
        
        LoadOverlay = true;
        StateHasChanged();

        var request = new SetPrimaryCustomerContactEmailRequest(customerEmail.ContactPId, customerEmail.PublicId);
        var response = await CustomerContactEmailService.SetPrimary(request);
        SnackbarErrorHandler.ShowResult(response, "Emails Updated");
        LoadOverlay = false;
        StateHasChanged();
        
        if(!response.Succeeded)
            return;

        // The server's whole list replaces the local one, so every entry's IsPrimary comes from
        // the response rather than being patched locally.
        Contact.Emails = response.Data;
        Customer.Contacts.Replace(x => x.PublicId == Contact.PublicId, Contact);
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }

    private async Task Remove(IDbEmailAddress emailAddress)
    {
        if (Customer is null)
            return;
        
        var currentEmail = Contact.Emails.FirstOrDefault(x => x.PublicId == emailAddress.PublicId);

        if (currentEmail is null)
        {
            EmailToEdit = null;
            return;
        }

        LoadOverlay = true;
        StateHasChanged();

        var request = new DeleteCustomerContactEmailRequest(currentEmail.ContactPId, currentEmail.PublicId);
        var response = await CustomerContactEmailService.Delete(request);
        SnackbarErrorHandler.ShowResult(response, "Email Deleted");
        LoadOverlay = false;
        StateHasChanged();
        
        if(!response.Succeeded)
            return;
        
        // Removes by PublicId, using the entry found before the await.
        Contact.Emails.RemoveAll(x => currentEmail.PublicId == x.PublicId);
        Customer.Contacts.Replace(x => x.PublicId == Contact.PublicId, Contact);
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }
}
