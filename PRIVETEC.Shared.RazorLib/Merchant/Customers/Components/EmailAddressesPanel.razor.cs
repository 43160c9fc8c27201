/*
 * Shows the selected customer's email addresses in a panel and lets the user add, edit, make
 * primary and delete them. The customer comes from the Fluxor CustomerState. Each saved address
 * renders as read-only EmailDetails, or as an EmailForm when its PublicId matches EmailToEdit. One
 * EmailForm follows for each unsaved entry in NewEmails. The handlers passed to those children
 * call ICustomerEmailService and report the result through the snackbar handler. On success they
 * change the customer's Emails and then dispatch UpdateCustomerAction with that same customer.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Email;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Email;
using PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Fluxor.Blazor.Web.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;

public class EmailAddressesPanel : FluxorComponent
{
    [Inject] private IState<CustomerState> CustomerState { get; set; } = null!;
    [Inject] private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
    [Inject] private ICustomerEmailService CustomerEmailService { get; set; } = null!;
    [Inject] private IDispatcher Dispatcher { get; set; } = null!;

    /// <summary>
    /// Unsaved addresses, each rendered as its own form below the saved ones. An entry leaves the
    /// list on cancel or after a successful save, and stays after a failed save so the user can
    /// submit it again.
    /// </summary>
    private List<IDbEmailAddress> NewEmails { get; set; } = [];
    /// <summary>
    /// The saved address currently shown as a form, or null when every saved address is read-only;
    /// it is matched by PublicId, not by reference.
    /// </summary>
    private IDbEmailAddress? EmailToEdit { get; set; }
    /// <summary>
    /// Feeds the LoadingOverlay; each service handler sets it before awaiting and clears it once a
    /// result arrives, whether it succeeded or not.
    /// </summary>
    private bool LoadOverlay { get; set; }

    /// <summary>
    /// Read from the store on every access, so it follows the latest dispatched state; when null,
    /// the saved list is not rendered and every service handler returns at once.
    /// </summary>
    private PRIVETEC.Shared.Merchant.Customers.Customer? Customer => CustomerState.Value.SelectedCustomer;

    #region Rendering

    /// <summary>
    /// Renders the paper panel, whose content comes from BuildPanelContent, and then the overlay as
    /// a sibling driven by LoadOverlay.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "h-100 pa-5");
        builder.AddComponentParameter(2, "Elevation", 8);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)BuildPanelContent);
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(33);
        builder.AddComponentParameter(34, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds a header row (title, spacer, add button), a divider, the saved addresses and then the
    /// forms for new ones.
    /// </summary>
    private void BuildPanelContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "d-flex align-center gap-5");

        builder.OpenComponent<MudText>(6);
        builder.AddComponentParameter(7, "Typo", Typo.body1);
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(9, "Email Addresses")));
        builder.CloseComponent();

        builder.OpenComponent<MudSpacer>(11);
        builder.CloseComponent();

        builder.OpenComponent<PanelButton>(13);
        builder.AddComponentParameter(14, "ButtonAction", (Action)AddEmail);
        builder.AddComponentParameter(15, "ButtonText", "Add New Email");
        builder.CloseComponent();

        builder.CloseElement();

        builder.OpenComponent<MudDivider>(17);
        builder.AddComponentParameter(18, "Class", "mt-1 mb-4");
        builder.CloseComponent();

        if (Customer is not null)
        {
            foreach (CustomerEmail email in Customer.Emails)
            {
                // Display and edit branches use different sequence numbers (19 and 24), so
                // toggling a row swaps in a different component instead of updating the same one.
                if (email.PublicId != EmailToEdit?.PublicId)
                {
                    builder.OpenComponent<EmailDetails>(19);
                    builder.AddComponentParameter(20, "Email", (IDbEmailAddress)email);
                    builder.AddComponentParameter(21, "OnSetPrimaryAsync", (Func<IDbEmailAddress, Task>)SetPrimary);
                    builder.AddComponentParameter(22, "OnToggleEditMode", (Action<IDbEmailAddress>)ToggleEditMode);
                    builder.AddComponentParameter(23, "OnRemoveAsync", (Func<IDbEmailAddress, Task>)Remove);
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<EmailForm>(24);
                    // The form is given the result of Copy() rather than the list entry; Update
                    // looks the stored entry up again by PublicId and changes the list only after
                    // the service succeeds.
                    builder.AddComponentParameter(25, "Email", (IDbEmailAddress)email.Copy());
                    builder.AddComponentParameter(26, "OnSubmitAsync", (Func<IDbEmailAddress, Task>)Update);
                    builder.AddComponentParameter(27, "OnCancel", (Action<IDbEmailAddress>)ToggleEditMode);
                    builder.CloseComponent();
                }
            }
        }

        foreach (IDbEmailAddress newEmail in NewEmails)
        {
            builder.OpenComponent<EmailForm>(28);
            builder.AddComponentParameter(29, "Email", newEmail);
            builder.AddComponentParameter(30, "OnSubmitAsync", (Func<IDbEmailAddress, Task>)Save);
            builder.AddComponentParameter(31, "OnCancel", (Action<IDbEmailAddress>)RemoveNewEmail);
            builder.CloseComponent();
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Creates a blank address tied to the selected customer's PublicId, which is null if no
    /// customer is selected; Save then returns without calling the service.
    /// </summary>
    private void AddEmail()
    {
        CustomerEmail newEmail = new()
        {
            CustomerPId = Customer?.PublicId,
        };

        NewEmails.Add(newEmail);
    }

    /// <summary>
    /// Acts as both the edit toggle and the form's cancel. With A in edit mode, toggling B switches
    /// editing to B, and toggling A again sets EmailToEdit to null.
    /// </summary>
    private void ToggleEditMode(IDbEmailAddress emailAddress)
    {
        EmailToEdit = emailAddress.PublicId != EmailToEdit?.PublicId ? emailAddress : null;
        StateHasChanged();
    }

    private void RemoveNewEmail(IDbEmailAddress emailAddress)
    {
        NewEmails.Remove(emailAddress);
        StateHasChanged();
    }

    /// <summary>
    /// The request is built from the selected customer, not from the form's CustomerPId. The saved
    /// address the service returns is appended to the list, not the form's own object.
    /// </summary>
    private async Task Save(IDbEmailAddress emailAddress)
    {
        if (Customer is null)
            return;

        LoadOverlay = true;
        StateHasChanged();

        CreateCustomerEmailRequest createContactInfoRequest = new()
        {
            CustomerPId = Customer.PublicId,
            Email = emailAddress.Email
        };

        var response = await CustomerEmailService.Add(createContactInfoRequest);

        // The result is reported and the overlay cleared before the success check, so a failure
        // also gets a message and drops the overlay.
        SnackbarErrorHandler.ShowResult(response, "Email Added", true);

        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
            return;

        NewEmails.Remove(emailAddress);
        Customer.Emails.Add(response.Data);

        // The customer was changed in place above; dispatching it makes the store publish the
        // change to other subscribers.
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }

    /// <summary>
    /// Returns early, leaving edit mode, if the address no longer exists in the customer's list. On
    /// success the server's copy replaces the stored entry and the row returns to read-only.
    /// </summary>
    private async Task Update(IDbEmailAddress emailAddress)
    {
        if (Customer is null)
            return;

        var email = Customer.Emails.FirstOrDefault(x => x.PublicId == emailAddress.PublicId);

        if (email is null)
        {
            EmailToEdit = null;
            return;
        }

        LoadOverlay = true;
        StateHasChanged();

        UpdateCustomerEmailRequest updateContactInfoRequest = new()
        {
            CustomerEmailPId = email.PublicId,
            CustomerPId = email.CustomerPId,
            Email = emailAddress.Email
        };

        var response = await CustomerEmailService.Update(updateContactInfoRequest);

        SnackbarErrorHandler.ShowResult(response, "Email Updated", true);

        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
            return;

        // Edit mode is left only on success, so after a failed update the form stays open with the
        // user's input.
        EmailToEdit = null;

        Customer.Emails.Replace(
            x => x.PublicId == response.Data.PublicId,
            response.Data);

        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }

    /// <summary>
    /// Skips the call and leaves edit mode when the address is missing or already primary.
    /// Otherwise the service's result data replaces the customer's whole email list.
    /// </summary>
    private async Task SetPrimary(IDbEmailAddress emailAddress)
    {
        if (Customer is null)
            return;

        var email = Customer.Emails.FirstOrDefault(x => x.PublicId == emailAddress.PublicId);

        if (email is null || email.IsPrimary)
        {
            EmailToEdit = null;
            return;
        }

        LoadOverlay = true;
        StateHasChanged();

        SetPrimaryCustomerEmailRequest setPrimaryRequest = new(email.CustomerPId, email.PublicId);
        var result = await CustomerEmailService.SetPrimary(setPrimaryRequest);

        SnackbarErrorHandler.ShowResult(result, "Emails Updated", true);

        LoadOverlay = false;
        StateHasChanged();

        if (!result.Succeeded)
            return;

        // The whole list is swapped for the service's returned list, not just the chosen entry.
        Customer.Emails = result.Data;

        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }

    /// <summary>
    /// Deletes by the stored entry's customer and email ids; on success every entry with that
    /// PublicId is removed locally before the customer is dispatched.
    /// </summary>
    private async Task Remove(IDbEmailAddress emailAddress)
    {
        if (Customer is null)
            return;

        var currentEmail = Customer.Emails.FirstOrDefault(x => x.PublicId == emailAddress.PublicId);

        if (currentEmail is null)
        {
            EmailToEdit = null;
            return;
        }

        LoadOverlay = true;
        StateHasChanged();

        DeleteCustomerEmailRequest request = new(currentEmail.CustomerPId, currentEmail.PublicId);
        var result = await CustomerEmailService.Delete(request);

        SnackbarErrorHandler.ShowResult(result, "Email Deleted", true);

        LoadOverlay = false;
        StateHasChanged();

        if (!result.Succeeded)
            return;

        Customer.Emails.RemoveAll(x => x.PublicId == currentEmail.PublicId);

        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }

    #endregion
}
