/*
 * A drawer that shows one customer contact and lets users with the update role edit it through a
 * form or delete it after a confirmation dialog, with its markup built by render tree builder
 * calls. OpenDrawer must be called first: it sets the contact, shows a spinner, fetches fresh data
 * from the contact service and stores the result. Open and edit state have no flags of their own:
 * the drawer is open while Contact is set and in edit mode while UpdateRequest is set. After a
 * successful fetch, update or delete, the selected customer's contact list is changed and an
 * UpdateCustomerAction is dispatched to the Fluxor store.
 */
using Fluxor;
using MudBlazor;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact;
using PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Security.Claims;


namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;

public class ViewCustomerContactDrawer : ComponentBase
{
    [CascadingParameter]
    public AuthenticationState AuthState { get; set; } = null!;

    [CascadingParameter]
    public bool CustomerRequest { get; set; }

    /// <summary>
    /// A non-null value is what makes IsOpen true, so clearing it closes the drawer.
    /// </summary>
    private CustomerContact? Contact { get; set; }
    /// <summary>
    /// A non-null value is what makes EditMode true; it is built from the current Contact when edit
    /// mode is turned on.
    /// </summary>
    private UpdateCustomerContactRequest? UpdateRequest { get; set; }
    

    /// <summary>
    /// While true, the drawer body shows only a spinner, during the fetch in OpenDrawer.
    /// </summary>
    private bool LoadingData { get; set; }
    /// <summary>
    /// While true, the overlay covers the page during an update or delete call.
    /// </summary>
    private bool LoadOverlay { get; set; }

    [Inject]
    private IState<CustomerState> CustomerState { get; set; } = null!;

    [Inject]
    private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;

    [Inject]
    private ICustomerContactService CustomerContactService { get; set; } = null!;

    [Inject]
    private IDialogService DialogService { get; set; } = null!;

    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;

    /// <summary>
    /// Read from the store on each access, so it is null whenever no customer is selected.
    /// </summary>
    private Customer? Customer => CustomerState.Value.SelectedCustomer;

    /// <summary>
    /// Setting true does not set a contact, so it only opens the drawer if Contact was already
    /// assigned; setting false drops both the contact and the edit request.
    /// </summary>
    public bool IsOpen
    {
        get => Contact is not null;
        set
        {
            Contact = value ? Contact : null;
            // Closing always leaves edit mode; opening while already editing runs the EditMode
            // setter with true, which rebuilds the request from Contact and discards unsaved form
            // edits.
            EditMode = value && EditMode;
        }
    }

    private bool EditMode
    {
        get => UpdateRequest is not null;
        // If Contact is null, turning edit mode on leaves UpdateRequest null, so EditMode stays
        // false.
        set => UpdateRequest = value ? Contact?.UpdateRequest() : null;
    }

    /// <summary>
    /// The Drawer is bound both ways to IsOpen, so closing it from the drawer clears the contact;
    /// the overlay sits beside the drawer rather than inside it.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
        builder.AddComponentParameter(3, "HeaderContent", (RenderFragment)RenderHeader);
        builder.AddComponentParameter(4, "DrawerContent", (RenderFragment)RenderDrawerContent);
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(5);
        builder.AddComponentParameter(6, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private void RenderHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "w-100");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "d-flex align-center w-100 gap-3 mb-4");
        builder.OpenComponent<MudText>(4);
        builder.AddComponentParameter(5, "Class", "fw-bold");
        builder.AddComponentParameter(6, "Typo", Typo.h5);
        builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Contact Details")));
        builder.CloseComponent();
        builder.OpenComponent<MudSpacer>(8);
        builder.CloseComponent();

        // Users with the update role get a working delete button; others get a disabled one
        // wrapped in the authorization tooltip.
        if (AuthState.User.IsInRole(AuthRole.UpdateCustomer))
        {
            // The region gives the helper's sequence numbers, which restart at 0, their own scope
            // so they don't clash with this method's numbers.
            builder.OpenRegion(9);
            RenderDeleteButton(builder, true);
            builder.CloseRegion();
        }
        else
        {
            builder.OpenRegion(10);
            RenderAdminToolTip(builder, content => RenderDeleteButton(content, false));
            builder.CloseRegion();
        }
        builder.CloseElement();

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "d-flex align-center w-100 gap-3");
        // Authorized users see the switch under a tooltip naming the toggle action; others get a
        // disabled switch under the authorization tooltip.
        if (AuthState.User.IsInRole(AuthRole.UpdateCustomer))
        {
            builder.OpenComponent<MudTooltip>(13);
            builder.AddComponentParameter(14, "Text", EditMode ? "Disable Edit Mode" : "Enable Edit Mode");
            builder.AddComponentParameter(15, "ChildContent", (RenderFragment)(content => RenderEditSwitch(content, false)));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenRegion(16);
            RenderAdminToolTip(builder, content => RenderEditSwitch(content, true));
            builder.CloseRegion();
        }
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Shared by the delete button and the edit switch so both show the same role tooltip, placed
    /// at the start side.
    /// </summary>
    private void RenderAdminToolTip(RenderTreeBuilder builder, RenderFragment childContent)
    {
        builder.OpenComponent<AuthorizationToolTip<AuthRole>>(0);
        builder.AddComponentParameter(1, "Role", AuthRole.UpdateCustomer);
        builder.AddComponentParameter(2, "Placement", (Placement?)Placement.Start);
        builder.AddComponentParameter(3, "ChildContent", childContent);
        builder.CloseComponent();
    }

    private void RenderDeleteButton(RenderTreeBuilder builder, bool authorized)
    {
        builder.OpenComponent<MudButton>(0);
        builder.AddComponentParameter(1, "Variant", Variant.Text);
        builder.AddComponentParameter(2, "Color", Color.Error);
        // Unauthorized buttons get no click handler at all, not just a disabled flag.
        if (authorized)
            builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmDelete));
        // An authorized button is disabled only while in edit mode; an unauthorized one is always
        // disabled.
        builder.AddComponentParameter(4, "Disabled", authorized ? EditMode : true);
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Delete")));
        builder.CloseComponent();
    }

    private void RenderEditSwitch(RenderTreeBuilder builder, bool disabled)
    {
        builder.OpenComponent<MudSwitch<bool>>(0);
        builder.AddComponentParameter(1, "Color", Color.Primary);
        builder.AddComponentParameter(2, "Label", "Edit Mode");
        if (disabled)
            builder.AddComponentParameter(3, "Disabled", true);
        builder.AddComponentParameter(4, "Value", EditMode);
        // Toggling goes through the EditMode setter, which builds or drops the update request.
        builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => EditMode = value));
        builder.CloseComponent();
    }

    private void RenderDrawerContent(RenderTreeBuilder builder)
    {
        // The spinner is shown in place of everything else, whether or not Contact is set.
        if (LoadingData)
        {
            builder.OpenComponent<global::PRIVETEC.Shared.RazorLib.Shared.Components.LoadingData>(0);
            builder.AddComponentParameter(1, "Size", (Size?)Size.Medium);
            builder.CloseComponent();
            return;
        }

        if (Contact is null)
            return;

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "d-flex flex-column h-100");
        // Contact details render only for users holding the ViewCustomer role.
        builder.OpenComponent<AuthorizationView<AuthRole>>(4);
        builder.AddComponentParameter(5, "Role", AuthRole.ViewCustomer);
        builder.AddComponentParameter(6, "AuthorizedContent", (RenderFragment)RenderContactDetails);
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderContactDetails(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddComponentParameter(1, "Class", "mb-12");
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenRegion(0);
            // No md value is passed, so the contact id spans the full row at every width.
            RenderField(grid, null, "Contact Id", Typo.body2, Contact?.PublicId);
            grid.CloseRegion();
        }));
        builder.CloseComponent();

        // In edit mode the form replaces the information sections below; the contact id grid above
        // stays visible.
        if (EditMode)
        {
            builder.OpenComponent<UpdateCustomerContactForm>(3);
            builder.AddComponentParameter(4, "Request", UpdateRequest);
            // Submitting the form calls Update, which sends UpdateRequest to the service.
            builder.AddComponentParameter(5, "OnSubmitAsync", new Func<Task>(Update));
            builder.AddComponentParameter(6, "ButtonText", "Update Contact");
            builder.CloseComponent();
            return;
        }

        builder.OpenElement(7, "div");
        builder.OpenComponent<MudText>(8);
        builder.AddComponentParameter(9, "Class", "fw-bold");
        builder.AddComponentParameter(10, "Typo", Typo.subtitle1);
        builder.AddComponentParameter(11, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Contact Information")));
        builder.CloseComponent();

        builder.OpenComponent<MudDivider>(12);
        builder.AddComponentParameter(13, "Class", "mt-1 mb-4");
        builder.CloseComponent();

        builder.OpenComponent<MudGrid>(14);
        builder.AddComponentParameter(15, "Class", "mb-12");
        builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenRegion(0);
            RenderField(grid, 6, "First Name", Typo.body1, Contact?.FirstName);
            grid.CloseRegion();
            grid.OpenRegion(1);
            RenderField(grid, 6, "Last Name", Typo.body1, Contact?.LastName);
            grid.CloseRegion();
        }));
        builder.CloseComponent();

        // The email, phone and address components each receive the same Contact object.
        builder.OpenComponent<ContactEmailAddresses>(17);
        builder.AddComponentParameter(18, "Contact", Contact);
        builder.CloseComponent();

        builder.OpenComponent<ContactPhoneNumbers>(19);
        builder.AddComponentParameter(20, "Contact", Contact);
        builder.CloseComponent();

        builder.OpenComponent<ContactAddresses>(21);
        builder.AddComponentParameter(22, "Contact", Contact);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Each field is a grid item with a bold label above its value; xs is always 12, and md is only
    /// set when given, so md 6 puts first and last name side by side on medium screens while null
    /// keeps the item full width.
    /// </summary>
    private static void RenderField(RenderTreeBuilder builder, int? md, string label, Typo valueTypo, object? value)
    {
        builder.OpenComponent<MudItem>(0);
        if (md.HasValue)
            builder.AddComponentParameter(1, "md", md.Value);
        builder.AddComponentParameter(2, "xs", 12);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudText>(0);
            item.AddComponentParameter(1, "Class", "fw-bold");
            item.AddComponentParameter(2, "Typo", Typo.subtitle1);
            item.AddComponentParameter(3, "ChildContent", (RenderFragment)(text => text.AddContent(0, label)));
            item.CloseComponent();

            item.OpenComponent<MudText>(4);
            item.AddComponentParameter(5, "Typo", valueTypo);
            item.AddComponentParameter(6, "ChildContent", (RenderFragment)(text => text.AddContent(0, value)));
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Contact must be assigned before IsOpen is set to true, because the setter keeps the existing
    /// Contact; in the other order the drawer would stay closed.
    /// </summary>
    public async Task OpenDrawer(CustomerContact contact)
    {
        Contact = contact;
        IsOpen = true;
        LoadingData = true;
        // Renders the spinner before the service call is awaited.
        StateHasChanged();


        var request = new QueryCustomerContactRequest(contact.PublicId);
        var response = await CustomerContactService.Get(request);
        SnackbarErrorHandler.ShowResult(response);
        // The fetched contact replaces the one passed in, so the drawer shows the service's data.
        Contact = response.Data;

        LoadingData = false;
        StateHasChanged();

        if (!response.Succeeded)
            return;

        // The matching entry in the selected customer's contacts is replaced by PublicId, and the
        // changed customer is dispatched so other views pick up the fresh contact.
        Customer.Contacts.Replace(x => x.PublicId == Contact.PublicId, response.Data);
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }

    private async Task Update()
    {
        // Nothing is sent unless edit mode is on.
        if (UpdateRequest is null)
            return;

        // The role is checked again here because this runs from the form's submit, not from the
        // header controls.
        if (!AuthState.User.IsInRole(AuthRole.UpdateCustomer))
            return;

        // Shows the overlay before the call is awaited and hides it afterwards, whatever the
        // result.
        LoadOverlay = true;
        StateHasChanged();

        var response = await CustomerContactService.Update(UpdateRequest);
        SnackbarErrorHandler.ShowResult(response, "Contact Updated", true);
        
        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
            return;

        // On success the drawer shows the returned contact, and the customer's list is updated and
        // dispatched the same way as in OpenDrawer.
        Contact = response.Data;
        Customer.Contacts.Replace(x => x.PublicId == response.Data.PublicId, response.Data);
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));

        // Leaving edit mode drops the request and switches back to the read-only view of the
        // updated contact.
        EditMode = false;
        StateHasChanged();
    }

    private void ConfirmDelete()
    {
        if (Contact is null)
            return;

        var parameters = new DialogParameters();
        // Delete is handed to the dialog as its submit action, so the deletion only runs from
        // inside the dialog.
        parameters.Add("SubmitActionAsync", new Func<Task>(Delete));
        parameters.Add("SubmitColor", Color.Error);
        // The contact's PublicId is passed as the verification text, and the message asks the user
        // to enter that id before confirming.
        parameters.Add("Verification", Contact.PublicId.ToString());
        parameters.Add("ConfirmButtonText", "Delete Contact Information");
        parameters.Add("Title", "Delete Contact");
        parameters.Add("Message1", "Confirm deletion");
        parameters.Add("Message2", $"Enter the contact id below and confirm if you are sure you want to delete the contact for {Contact.FullName}. This action cannot be reversed.");
        parameters.Add("Message3", $"Contact Id: {Contact.PublicId}");

        DialogService.Show<ConfirmDialog>("", parameters);
    }

    private async Task Delete()
    {
        // The delete request needs both the customer's and the contact's public ids.
        if (Customer is null || Contact is null)
            return;

        // The role is checked again because this is reached through the dialog's callback.
        if (!AuthState.User.IsInRole(AuthRole.UpdateCustomer))
            return;

        LoadOverlay = true;
        StateHasChanged();

        var request = new DeleteCustomerContactRequest(Customer.PublicId, Contact.PublicId);
        var response = await CustomerContactService.Delete(request);
        SnackbarErrorHandler.ShowResult(response, "Contact Deleted", true);

        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
            return;

        // Every contact with the deleted PublicId is removed from the selected customer before the
        // change is dispatched.
        Customer.Contacts.RemoveAll(x => x.PublicId == Contact.PublicId);
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));

        // Closing clears Contact and the edit request, so the drawer shuts once the contact is
        // gone.
        IsOpen = false;
        StateHasChanged();
    }
}
