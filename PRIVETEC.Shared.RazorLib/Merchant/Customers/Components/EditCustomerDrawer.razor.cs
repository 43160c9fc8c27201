/*
 * Lets a user edit a customer in a side drawer. A caller invokes OpenDrawer with a customer, which
 * builds an UpdateCustomerRequest and shows the drawer, and submitting the form sends that request
 * through ICustomerService. The request doubles as the open flag: IsOpen is true exactly when a
 * request is held, and closing the drawer discards the request. On success, the updated customer
 * is dispatched to the Fluxor store and the drawer closes. On failure, the drawer stays open with
 * the request intact, and a loading overlay covers the call while it runs.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;

public class EditCustomerDrawer : ComponentBase
{

	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<global::PRIVETEC.Shared.RazorLib.Shared.Drawers.Drawer>(0);
		__builder.AddComponentParameter(1, "Open", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(this.IsOpen));
		// This is two-way binding. When the Drawer raises OpenChanged, the value goes through
		// IsOpen's setter, so a user closing the drawer also clears the request.
		__builder.AddComponentParameter(2, "OpenChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Boolean>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => IsOpen = __value, IsOpen))));
		__builder.AddAttribute(3, "HeaderContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
			__builder2.OpenElement(4, "div");
			__builder2.AddAttribute(5, "class", "d-flex align-center gap-3 w-100");
			__builder2.OpenComponent<global::MudBlazor.MudText>(6);
			__builder2.AddComponentParameter(7, "Class", "fw-bold");
			__builder2.AddComponentParameter(8, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h5));
			__builder2.AddAttribute(9, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				__builder3.AddContent(10, "Update Customer");
			}
			));
			__builder2.CloseComponent();
			__builder2.CloseElement();
		}
		));
		__builder.AddAttribute(11, "DrawerContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
			__builder2.OpenElement(12, "div");
			__builder2.AddAttribute(13, "class", "d-flex flex-column h-100");
			// The form is handed to AuthorizationView as AuthorizedContent with AuthRole.Admin as
			// the role.
			__builder2.OpenComponent<AuthorizationView<AuthRole>>(14);
			__builder2.AddComponentParameter(15, "Role", AuthRole.Admin);
			__builder2.AddComponentParameter(16, "AuthorizedContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
                // While no request is held, nothing is rendered here, so UpdateCustomerForm is
                // never given a null Request.
                if (UpdateCustomerRequest != null)
                {
				__builder3.OpenComponent<global::PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms.UpdateCustomerForm>(17);
				// The form receives the same request instance that Submit later sends, so whatever
				// the form writes to it is what gets sent.
				__builder3.AddComponentParameter(18, nameof(global::PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms.UpdateCustomerForm.Request), global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::PRIVETEC.Shared.Merchant.Customers.UpdateCustomerRequest>(UpdateCustomerRequest));
				__builder3.AddComponentParameter(19, nameof(global::PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms.UpdateCustomerForm.ButtonText), "Update Customer");
				// The form's submit calls back into Submit on this component. Submit then takes
				// over the loading overlay, the service call and closing the drawer.
				__builder3.AddComponentParameter(20, nameof(global::PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms.UpdateCustomerForm.OnSubmitAsync), new global::System.Func<global::System.Threading.Tasks.Task>(Submit));
				__builder3.CloseComponent();
                }
			}
			));
			__builder2.CloseComponent();
			__builder2.CloseElement();
		}
		));
		__builder.CloseComponent();
		__builder.AddMarkupContent(21, "\n\n");
		__builder.OpenComponent<global::PRIVETEC.Shared.RazorLib.Shared.Components.LoadingOverlay>(22);
		// This is driven only by LoadOverlay, which Submit sets before the service call and clears
		// after it.
		__builder.AddComponentParameter(23, "Loading", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(this.LoadOverlay));
		__builder.CloseComponent();
	}
#nullable enable
    [Inject]
    private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
    [Inject]
    private ICustomerService CustomerService { get; set; } = null!;
    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;
    
    private UpdateCustomerRequest? UpdateCustomerRequest { get; set; }
    private bool LoadOverlay { get; set; }
    
    private bool IsOpen
    {
        get => UpdateCustomerRequest != null;
        // Setting false drops the request, and setting true keeps whatever is held. Setting true
        // alone cannot open the drawer, because with no request the getter still returns false.
        // OpenDrawer works because it assigns the request first, which makes its IsOpen = true a
        // no-op.
        set => UpdateCustomerRequest = value ? UpdateCustomerRequest : null;
    }
    
    /// <summary>
    /// This is the public entry point for a parent holding a reference to this component. A call
    /// from outside this component's own event handlers does not re-render it automatically, hence
    /// the explicit StateHasChanged.
    /// </summary>
    public void OpenDrawer(Customer customer)
    {
        UpdateCustomerRequest = customer.UpdateRequest();
        IsOpen = true;
        StateHasChanged();
    }

    private async Task Submit()
    {
        // This check returns early if the drawer was closed, and its request dropped, before the
        // submit ran.
        if (UpdateCustomerRequest == null) return;
        LoadOverlay = true;
        // This renders the overlay before the await, so it is visible while the update request is
        // in flight.
        StateHasChanged();

        HttpResult<Customer> result = await CustomerService.Update(UpdateCustomerRequest);
        // The result reaches the snackbar handler before the success check, so failed updates are
        // reported as well as successful ones.
        SnackbarErrorHandler.ShowResult(result, "Customer Updated", true);
        
        LoadOverlay = false;
        StateHasChanged();
        // After a failure, the drawer and its request stay as they were, so the user can correct
        // the form and submit again.
        if (!result.Succeeded) return;

        // Closing first drops the request. The customer returned by the service, not the edited
        // request, is then dispatched to the store.
        IsOpen = false;
        Dispatcher.Dispatch(new UpdateCustomerAction(result.Data));
        StateHasChanged();
    }

#nullable restore
}
