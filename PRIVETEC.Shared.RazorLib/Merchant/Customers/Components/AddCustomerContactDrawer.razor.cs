/*
 * Shows a drawer with a form that creates a contact for one customer. A parent calls OpenDrawer
 * with the customer, which stores it along with a fresh empty request. The drawer counts as open
 * only while both are set. On submit, the request gets the customer's public id and goes to the
 * contact service, and a snackbar reports the outcome. On success the new contact is appended to
 * the customer's Contacts and an UpdateCustomerAction is dispatched, then both fields are cleared,
 * which closes the drawer.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Merchant.Customers.Contact;
using PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Fluxor;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;

public class AddCustomerContactDrawer : ComponentBase
{
	[Inject]
	private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
	[Inject]
	private ICustomerContactService CustomerContactService { get; set; } = null!;
	[Inject]
	private IDispatcher Dispatcher { get; set; } = null!;
    
    /// <summary>
    /// Form data bound into CreateCustomerContactForm; it is null whenever the drawer is closed.
    /// </summary>
    private CreateCustomerContactRequest? CreateCustomerContactRequest { get; set; }
    private PRIVETEC.Shared.Merchant.Customers.Customer? Customer { get; set; }
    private bool LoadOverlay { get; set; }
    
    /// <summary>
    /// Open state is derived, not stored: the getter needs both fields, and the setter can only
    /// clear them. Setting true keeps whatever is already held, so opening has to go through
    /// OpenDrawer, which fills both fields first.
    /// </summary>
    private bool IsOpen
    {
        get => Customer is not null && CreateCustomerContactRequest is not null;
        set
        {
            Customer = value ? Customer : null;
            CreateCustomerContactRequest = value ? CreateCustomerContactRequest : null;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        // When the Drawer reports a close, false clears both the customer and the request, so a
        // later open starts from a new request.
        builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
        builder.AddComponentParameter(3, "HeaderContent", (RenderFragment)(header =>
        {
            header.OpenElement(4, "div");
            header.AddAttribute(5, "class", "d-flex align-center gap-3 w-100");
            header.OpenComponent<MudText>(6);
            header.AddComponentParameter(7, "Class", "fw-bold");
            header.AddComponentParameter(8, "Typo", Typo.h5);
            header.AddComponentParameter(9, "ChildContent", (RenderFragment)(text => text.AddContent(10, "Create Contact")));
            header.CloseComponent();
            header.CloseElement();
        }));
        builder.AddComponentParameter(11, "DrawerContent", (RenderFragment)(content =>
        {
            content.OpenElement(12, "div");
            content.AddAttribute(13, "class", "d-flex flex-column h-100");
            content.OpenComponent<AuthorizationView<AuthRole>>(14);
            content.AddComponentParameter(15, "Role", AuthRole.DeleteCustomer);
            content.AddComponentParameter(16, "ChildContent", (RenderFragment)(authorized =>
            {
                // The form renders only while a request exists; after the drawer closes and the
                // request is nulled, this fragment renders nothing.
                if (CreateCustomerContactRequest is not null)
                {
                    authorized.OpenComponent<CreateCustomerContactForm>(17);
                    authorized.AddComponentParameter(18, "Request", CreateCustomerContactRequest);
                    authorized.AddComponentParameter(19, "ButtonText", "Create Contact");
                    authorized.AddComponentParameter(20, "OnSubmitAsync", new Func<Task>(Submit));
                    authorized.CloseComponent();
                }
            }));
            content.CloseComponent();
            content.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(22);
        builder.AddComponentParameter(23, "Loading", LoadOverlay);
        builder.CloseComponent();
    }
    
    /// <summary>
    /// Submit returns early unless this has run first. StateHasChanged is needed because a plain
    /// method call, unlike an event callback, does not trigger a re-render.
    /// </summary>
    public void OpenDrawer(PRIVETEC.Shared.Merchant.Customers.Customer customer)
    {
        Customer = customer;
        CreateCustomerContactRequest = new CreateCustomerContactRequest();
        IsOpen = true;
        StateHasChanged();
    }
    
    private async Task Submit()
    {
        if (CreateCustomerContactRequest is null || Customer is null)
        {
            return;
        }
        
        // The overlay is shown and a render forced before the awaited service call, so loading is
        // visible for the whole request.
        LoadOverlay = true;
        StateHasChanged();
        
        // The public id is copied in only at submit time, which links the new contact to the
        // customer passed to OpenDrawer.
        CreateCustomerContactRequest.CustomerPId = Customer.PublicId;
        var result = await CustomerContactService.Add(CreateCustomerContactRequest);
        
        // Shows a notice on failure and, because of showSuccess, on success as well.
        SnackbarErrorHandler.ShowResult(result, "Contact Created", showSuccess: true);

        // The overlay is cleared before the result check so it also goes away on failure; on
        // failure the drawer stays open with the entered data.
        LoadOverlay = false;
        StateHasChanged();

        if (!result.Succeeded)
        {
            return;
        }
        
        // The customer object is changed in place and then dispatched, so the store receives the
        // customer with the added contact.
        Customer.Contacts.Add(result.Data!);
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
        
        // Clearing both fields closes the drawer and drops the request, so the next OpenDrawer
        // starts empty.
        IsOpen = false;
        StateHasChanged();
    }
}
