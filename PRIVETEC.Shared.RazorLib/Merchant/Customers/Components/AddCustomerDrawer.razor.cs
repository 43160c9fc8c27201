/*
 * Shows a drawer with a form for creating a new customer, with the form content placed inside an
 * AuthorizationView for the CreateCustomer role. OpenDrawer gives it an empty request, and the
 * drawer is open exactly while that request is non-null. Submit sends the request to the customer
 * service behind a loading overlay and reports the result in a snackbar. On success it adds the
 * new customer to the list held in the Fluxor CustomerState, dispatches UpdateCustomersAction with
 * that list and closes.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;

public class AddCustomerDrawer : ComponentBase
{
    [Inject]
    private IState<CustomerState> CustomerState { get; set; } = null!;
	[Inject]
	private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
	[Inject]
	private ICustomerService CustomerService { get; set; } = null!;
	[Inject]
	private IDispatcher Dispatcher { get; set; } = null!;
    
    
    private CreateCustomerRequest? CreateCustomerRequest { get; set; }
    private bool LoadOverlay { get; set; }
    
    /// <summary>
    /// Open state is just whether a request exists: setting true always replaces it with a fresh
    /// empty request and setting false discards it, so entered data is lost on close.
    /// </summary>
    private bool IsOpen {
        get => CreateCustomerRequest is not null;
        set => CreateCustomerRequest = value ? new CreateCustomerRequest() : null;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        // A close reported by the Drawer sets IsOpen false, which nulls the request and hides the
        // form.
        builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
        builder.AddComponentParameter(3, "HeaderContent", (RenderFragment)(header =>
        {
            header.OpenElement(4, "div");
            header.AddAttribute(5, "class", "d-flex align-center gap-3 w-100");
            header.OpenComponent<MudText>(6);
            header.AddComponentParameter(7, "Class", "fw-bold");
            header.AddComponentParameter(8, "Typo", Typo.h5);
            header.AddComponentParameter(9, "ChildContent", (RenderFragment)(text => text.AddContent(10, "Create Customer")));
            header.CloseComponent();
            header.CloseElement();
        }));
        builder.AddComponentParameter(11, "DrawerContent", (RenderFragment)(content =>
        {
            content.OpenElement(12, "div");
            content.AddAttribute(13, "class", "d-flex flex-column h-100");
            content.OpenComponent<AuthorizationView<AuthRole>>(14);
            content.AddComponentParameter(15, "Role", AuthRole.CreateCustomer);
            content.AddComponentParameter(16, "AuthorizedContent", (RenderFragment)(authorized =>
            {
                // Without a request, nothing renders inside the authorized content.
                if (CreateCustomerRequest is not null)
                {
                    authorized.OpenComponent<CreateCustomerForm>(17);
                    authorized.AddComponentParameter(18, "Request", CreateCustomerRequest);
                    authorized.AddComponentParameter(19, "ButtonText", "Create Customer");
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
    
    public void OpenDrawer()
    {
        CreateCustomerRequest = new CreateCustomerRequest();
        // Setting IsOpen true replaces the request just created with another new one, so the
        // drawer always opens with an empty form.
        IsOpen = true;
        StateHasChanged();
    }
    
    private async Task Submit()
    {
        if (CreateCustomerRequest is null)
        {
            return;
        }
        
        // Shows the overlay and forces a render before the awaited call, so loading is visible
        // during the request.
        LoadOverlay = true;
        StateHasChanged();
        
        var result = await CustomerService.Add(CreateCustomerRequest);
        
        SnackbarErrorHandler.ShowResult(result, "Customer Created", showSuccess: true);

        // Hidden again whatever the outcome; on failure the early return below leaves the drawer
        // open with the user's input intact.
        LoadOverlay = false;
        StateHasChanged();

        if (!result.Succeeded)
        {
            return;
        }
        
        // The null-conditional skips the add when the state holds no list.
        CustomerState.Value.Customers?.Add(result.Data!);
        // The same list instance, now with the new customer, is dispatched so the store picks up
        // the change.
        Dispatcher.Dispatch(new UpdateCustomersAction(CustomerState.Value.Customers!));
        
        // Closing discards the request, so the next OpenDrawer starts empty.
        IsOpen = false;
        StateHasChanged();
    }
}
