/*
 * A MudBlazor dialog component, built as a hand-written render tree, that lets the user pick an
 * active customer and passes the choice to a callback supplied by the caller. On init it sets the
 * dialog options and loads customers through the customer service, using the query request held in
 * the Fluxor customer state. It then puts the result back into that state. The autocomplete
 * searches the loaded list in memory and can reload it. Picking a customer sets SelectedCustomer,
 * which fills the info grid and enables Continue; Continue calls SubmitAction, and Cancel closes
 * the dialog.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.RazorLib.Controls;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using PRIVETEC.Shared.Search;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices.Dialogs;

public class SelectInvoiceCustomerDialog : ComponentBase
{
    /// <summary>
    /// Cascaded by the MudBlazor dialog host; used to set options on init and to close the dialog
    /// on Cancel.
    /// </summary>
    [CascadingParameter] private MudDialogInstance MudDialog { get; set; } = default!;

    /// <summary>
    /// Receives the chosen customer when Continue is pressed; Submit itself does not close the
    /// dialog.
    /// </summary>
    [Parameter, EditorRequired] public Func<Customer, Task> SubmitAction { get; set; } = default!;

    /// <summary>
    /// Reads the shared state on every access, so searches see the latest load; a null list becomes
    /// empty, so search never receives null.
    /// </summary>
    private List<Customer> Customers => CustomerState.Value.Customers ?? [];

    /// <summary>
    /// Set only through the autocomplete's ValueChanged; while null, Continue is disabled and the
    /// info grid shows empty values.
    /// </summary>
    private Customer? SelectedCustomer { get; set; }

    /// <summary>
    /// Drives both the overlay and the autocomplete's own loading indicator.
    /// </summary>
    private bool LoadingData { get; set; }

    protected override async Task OnInitializedAsync()
    {
        MudDialog.SetOptions(new DialogOptions { MaxWidth = MaxWidth.Large, CloseButton = true, FullWidth = true });

        await LoadCustomers();
    }

    private async Task LoadCustomers()
    {
        // Re-render before the await so the overlay is visible while the query runs, whether this
        // was called from init or from RefreshFunc.
        LoadingData = true;
        StateHasChanged();

        // Status and IsBusiness are set on the stored request before sending: only active
        // customers, with the business filter cleared to null; any other settings in the stored
        // request are kept.
        var query = CustomerState.Value.QueryCustomersRequest;
        query.Status = CustomerStatus.Active;
        query.IsBusiness = null;

        var response = await CustomerService.Query(query);
        // The snackbar reports a failed result, but the method carries on and stores response.Data
        // either way.
        SnackbarErrorHandler.ShowResult(response);

        // Both the dispatched action and the direct assignment below put response.Data into the
        // state that Customers reads.
        Dispatcher.Dispatch(new UpdateCustomersAction(response.Data));

        CustomerState.Value.Customers = response.Data;

        // Clear the flag and re-render so the overlay hides and the loaded list is used.
        LoadingData = false;
        StateHasChanged();
    }

    /// <summary>
    /// Filtering is synchronous over the loaded list; the completed Task only fits the
    /// autocomplete's async signature, and no server call happens here.
    /// </summary>
    private Task<IEnumerable<Customer>> SearchFunc(string searchString)
    {
        return Task.FromResult(CustomerSearch.Search(Customers, searchString));
    }

    private async Task Submit()
    {
        // The null-forgiving operator relies on Continue being disabled while no customer is
        // selected.
        await SubmitAction.Invoke(SelectedCustomer!);
    }

    private void Cancel()
    {
        // Closes with a DialogResult.Ok(true) result.
        MudDialog.Close(DialogResult.Ok(true));
    }

    /// <summary>
    /// Each RenderFragment lambda numbers its own sequence from 0, and Blazor diffs on these
    /// constants; the LoadingOverlay is rendered as a sibling after the dialog, not inside it.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ScrollableDialog>(0);
        builder.AddAttribute(1, "TitleContent", (RenderFragment)(title =>
        {
            title.OpenComponent<MudText>(0);
            title.AddAttribute(1, "Typo", Typo.h6);
            title.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Select Customer")));
            title.CloseComponent();
        }));
        builder.AddAttribute(2, "DialogContent", (RenderFragment)RenderDialogContent);
        builder.AddAttribute(3, "DialogActions", (RenderFragment)RenderDialogActions);
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(4);
        builder.AddAttribute(5, "Loading", LoadingData);
        builder.CloseComponent();
    }

    private void RenderDialogContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mt-3 mb-5");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "mb-10");
        builder.OpenComponent<AutocompleteField<Customer>>(4);
        builder.AddAttribute(5, "Label", "Select Customer");
        // Displays the name, or empty text for a null item or null name.
        builder.AddAttribute(6, "ToStringFunc", new Func<Customer, string>(x => x?.Name ?? string.Empty));
        builder.AddAttribute(7, "SearchFunc", new Func<string, Task<IEnumerable<Customer>>>(SearchFunc));
        // A refresh reruns the full load, including a new service query.
        builder.AddAttribute(8, "RefreshFunc", new Func<Task>(LoadCustomers));
        builder.AddAttribute(9, "Loading", LoadingData);
        builder.AddAttribute(10, "IsRequired", true);
        builder.AddAttribute(11, "Clearable", true);
        builder.AddAttribute(12, "Margin", (Margin?)Margin.None);
        builder.AddAttribute(13, "Value", SelectedCustomer);
        // Because the callback is created with this as receiver, the component re-renders after
        // the value is stored, which updates the grid and the Continue button.
        builder.AddAttribute(14, "ValueChanged",
            EventCallback.Factory.Create<Customer>(this, new Action<Customer>(value => SelectedCustomer = value)));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<MudGrid>(15);
        builder.AddAttribute(16, "Class", "mt-3");
        builder.AddAttribute(17, "ChildContent", (RenderFragment)(grid =>
        {
            // Each value fragment reads SelectedCustomer at render time; the null-conditional
            // chains render nothing when the customer or a sub-object is missing.
            grid.AddContent(0, InfoItem(Icons.Material.Filled.Person, "Name",
                value => value.AddContent(0, SelectedCustomer?.Name)));

            grid.AddContent(1, InfoItem(Icons.Material.Filled.Email, "Primary Email",
                value => value.AddContent(0, SelectedCustomer?.PrimaryEmail?.Email)));

            grid.AddContent(2, InfoItem(Icons.Material.Filled.LocationOn, "Primary Address", value =>
            {
                value.OpenElement(0, "div");
                // The address lines are read through IAddress; each line sits in its own div so
                // they stack.
                value.AddContent(1, ((IAddress?)SelectedCustomer?.PrimaryAddress)?.AddressLine1);
                value.CloseElement();
                value.OpenElement(2, "div");
                value.AddContent(3, ((IAddress?)SelectedCustomer?.PrimaryAddress)?.AddressLine2);
                value.CloseElement();
            }));

            grid.AddContent(3, InfoItem(Icons.Material.Filled.Phone, "Primary Phone",
                value => value.AddContent(0, SelectedCustomer?.PrimaryPhone?.Phone)));
        }));
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Builds one grid cell: full width on xs and half width from md up, with an icon avatar beside
    /// a bold title and the caller's value fragment. It is static, so all data arrives through the
    /// closures passed in.
    /// </summary>
    private static RenderFragment InfoItem(string icon, string title, RenderFragment value) => builder =>
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddAttribute(1, "md", 6);
        builder.AddAttribute(2, "xs", 12);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenElement(0, "div");
            item.AddAttribute(1, "class", "d-flex mb-4");

            item.OpenComponent<MudAvatar>(2);
            item.AddAttribute(3, "Class", "mr-4");
            item.AddAttribute(4, "Color", Color.Secondary);
            item.AddAttribute(5, "Variant", Variant.Outlined);
            item.AddAttribute(6, "Size", Size.Medium);
            item.AddAttribute(7, "ChildContent", (RenderFragment)(avatar =>
            {
                avatar.OpenComponent<MudIcon>(0);
                avatar.AddAttribute(1, "Icon", icon);
                avatar.AddAttribute(2, "Color", Color.Secondary);
                avatar.AddAttribute(3, "Size", Size.Medium);
                avatar.CloseComponent();
            }));
            item.CloseComponent();

            item.OpenElement(8, "div");
            item.OpenComponent<MudText>(9);
            item.AddAttribute(10, "Class", "fw-bold");
            item.AddAttribute(11, "Typo", Typo.subtitle1);
            item.AddAttribute(12, "ChildContent", (RenderFragment)(text => text.AddContent(0, title)));
            item.CloseComponent();
            item.OpenComponent<MudText>(13);
            item.AddAttribute(14, "Typo", Typo.body2);
            item.AddAttribute(15, "ChildContent", value);
            item.CloseComponent();
            item.CloseElement();

            item.CloseElement();
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// Cancel and Continue sit side by side, each filling half the row.
    /// </summary>
    private void RenderDialogActions(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-center gap-3 w-100");

        builder.OpenComponent<MudButton>(2);
        builder.AddAttribute(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(Cancel)));
        builder.AddAttribute(4, "Variant", Variant.Outlined);
        builder.AddAttribute(5, "Color", Color.Secondary);
        builder.AddAttribute(6, "FullWidth", true);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Cancel")));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(8);
        builder.AddAttribute(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(Submit)));
        // Continue stays disabled until a customer is picked, which backs the null-forgiving use
        // in Submit.
        builder.AddAttribute(10, "Disabled", SelectedCustomer == null);
        builder.AddAttribute(11, "Color", Color.Primary);
        builder.AddAttribute(12, "Variant", Variant.Filled);
        builder.AddAttribute(13, "FullWidth", true);
        builder.AddAttribute(14, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Continue")));
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Shared Fluxor store, read by Customers and by LoadCustomers for the query request.
    /// </summary>
    [Inject] private IState<CustomerState> CustomerState { get; set; } = default!;
    [Inject] private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = default!;
    [Inject] private ICustomerService CustomerService { get; set; } = default!;
    [Inject] private IDispatcher Dispatcher { get; set; } = default!;
}
