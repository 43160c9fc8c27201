/*
 * Provides a drawer where the user edits a copy of the store's customer query request and runs it.
 * OpenDrawer, called from outside, copies the current request, and the drawer counts as open
 * exactly while that copy exists. Closing the drawer therefore throws away unsubmitted edits. A
 * successful submit writes the copy back into CustomerState and dispatches UpdateCustomersAction
 * with the returned customers. The filter form only appears inside an AuthorizationView for the
 * ViewCustomer role.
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

public class QueryCustomersDrawer : ComponentBase
{
    [Inject]
    private IState<CustomerState> CustomerState { get; set; } = null!;

    [Inject]
    private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;

    [Inject]
    private ICustomerService CustomerService { get; set; } = null!;

    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;

    private QueryCustomersRequest QueryCustomersRequest => CustomerState.Value.QueryCustomersRequest;
    /// <summary>
    /// Non-null only while the drawer is open. This is the object the form edits, so the store's
    /// request is untouched until a query succeeds.
    /// </summary>
    private QueryCustomersRequest? QueryCustomersRequestCopy { get; set; }

    private bool LoadOverlay { get; set; }
    /// <summary>
    /// The getter is true only when a copy exists. Setting true keeps whatever copy is there and
    /// cannot create one, while setting false discards it.
    /// </summary>
    private bool IsOpen
    {
        get => QueryCustomersRequestCopy is not null;
        set => QueryCustomersRequestCopy = value
            ? QueryCustomersRequestCopy
            : null;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        // When the drawer reports it has closed, the copy is dropped. If it reports true with no
        // copy, IsOpen still reads false.
        builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
        builder.AddComponentParameter(3, "HeaderContent", (RenderFragment)BuildHeaderContent);
        builder.AddComponentParameter(11, "DrawerContent", (RenderFragment)BuildDrawerContent);
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(22);
        builder.AddComponentParameter(23, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private void BuildHeaderContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "d-flex align-center gap-3 w-100");

        builder.OpenComponent<MudText>(6);
        builder.AddComponentParameter(7, "Class", "fw-bold");
        builder.AddComponentParameter(8, "Typo", Typo.h5);
        builder.AddComponentParameter(9, "ChildContent", (RenderFragment)(text => text.AddContent(10, "Filter Customer")));
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void BuildDrawerContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "d-flex flex-column h-100");

        builder.OpenComponent<AuthorizationView<AuthRole>>(14);
        builder.AddComponentParameter(15, "Role", AuthRole.ViewCustomer);
        builder.AddComponentParameter(16, "AuthorizedContent", (RenderFragment)BuildFormContent);
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void BuildFormContent(RenderTreeBuilder builder)
    {
        // When the drawer is closed there is no copy, so no form is rendered.
        if (QueryCustomersRequestCopy is null)
        {
            return;
        }

        builder.OpenComponent<QueryCustomersForm>(17);
        builder.AddComponentParameter(18, "Request", QueryCustomersRequestCopy);
        builder.AddComponentParameter(19, "ButtonText", "Filter Customers");
        builder.AddComponentParameter(20, "OnSubmitAsync", (Func<Task>)Submit);
        builder.CloseComponent();
    }

    /// <summary>
    /// The copy must be assigned before IsOpen is set to true. Reversed, the setter would keep the
    /// old null and the drawer would stay closed.
    /// </summary>
    public void OpenDrawer()
    {
        QueryCustomersRequestCopy = QueryCustomersRequest.Copy();
        IsOpen = true;
        StateHasChanged();
    }

    /// <summary>
    /// Runs the query with the edited copy, showing a loading overlay while the call is awaited.
    /// </summary>
    private async Task Submit()
    {
        if (QueryCustomersRequestCopy is null)
        {
            return;
        }

        LoadOverlay = true;
        StateHasChanged();

        var response = await CustomerService.Query(QueryCustomersRequestCopy);

        SnackbarErrorHandler.ShowResult(response, null, false);

        LoadOverlay = false;
        StateHasChanged();

        // On failure the drawer stays open with the edits, and the store keeps its previous
        // request and customer list.
        if (!response.Succeeded)
        {
            return;
        }

        // - Update the Query request.
        CustomerState.Value.QueryCustomersRequest = QueryCustomersRequestCopy;
        // - Update the list of Customers.
        Dispatcher.Dispatch(new UpdateCustomersAction(response.Data!));
        // - Close the drawer.
        IsOpen = false;
    }
}
