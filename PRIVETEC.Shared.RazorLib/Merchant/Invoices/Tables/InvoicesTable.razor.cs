/*
 * Shows invoices in a MudBlazor data grid, either for the selected customer or for all invoices.
 * The CustomerRequest cascading value picks which one. The rows come from Fluxor state: the
 * customer state's list in customer mode, otherwise the invoice state's list. When that list is
 * still null, LoadData queries the invoice service and dispatches an update action, and the new
 * state re-renders the grid. The toolbar search narrows rows through FilterFunc. The start button
 * creates an invoice, adds it to the state lists and navigates to it. LoadingData blocks
 * overlapping queries, and LoadOverlay covers the page while an invoice is being created.
 */
using System.Linq.Expressions;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Invoices;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Invoices;
using PRIVETEC.Shared.Client.Store.Store.Merchant.InvoiceCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.InvoiceCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Invoices;
using PRIVETEC.Shared.RazorLib.Controls;
using PRIVETEC.Shared.RazorLib.Merchant.Invoices.Components;
using PRIVETEC.Shared.RazorLib.Merchant.Invoices.Dialogs;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using FluentValidation;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices.Tables;

/// <summary>
/// The render tree is built by hand rather than from markup. Nested fragments receive their own
/// builders, but every sequence number is still a fixed literal so Blazor's diffing can match
/// frames between renders.
/// </summary>
public class InvoicesTable : FluxorComponent
{
    private const string ViewIcon =
        "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>";

    /// <summary>
    /// Formats as abbreviated month name, two-digit day and four-digit year, using the current
    /// culture.
    /// </summary>
    private const string DateFormat = "MMM dd, yyyy";

    /// <summary>
    /// If no value is cascaded this is false, and the table runs in all-invoices mode.
    /// </summary>
    [CascadingParameter(Name = "CustomerRequest")]
    public bool CustomerRequest { get; set; }

    [Inject] private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
    [Inject] private IInvoiceService InvoiceService { get; set; } = null!;
    [Inject] private IState<CustomerState> CustomerState { get; set; } = null!;
    [Inject] private IState<InvoiceState> InvoiceState { get; set; } = null!;
    [Inject] private IState<MerchantTerminalState> MerchantTerminalState { get; set; } = null!;
    [Inject] private IDialogService DialogService { get; set; } = null!;
    [Inject] private IDispatcher Dispatcher { get; set; } = null!;
    [Inject] private NavigationManager NavigationManager { get; set; } = null!;

    /// <summary>
    /// This flag drives the grid spinner and the refresh controls, and it is the re-entry guard
    /// checked at the top of LoadData.
    /// </summary>
    private bool LoadingData { get; set; }
    private bool LoadOverlay { get; set; }
    private string SearchString { get; set; } = string.Empty;

    /// <summary>
    /// Null means the list has never been loaded, which is different from an empty result.
    /// OnParametersSetAsync relies on this difference to decide whether to query.
    /// </summary>
    private List<Invoice>? StateInvoices => CustomerRequest
        ? CustomerState.Value.Invoices
        : InvoiceState.Value.Invoices;

    /// <summary>
    /// A non-null view of the list for the grid and the pager count.
    /// </summary>
    private List<Invoice> Invoices => StateInvoices ?? [];

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDataGrid<Invoice>>(0);
        builder.AddComponentParameter(1, "Items", (IEnumerable<Invoice>)Invoices);
        builder.AddComponentParameter(2, "Loading", LoadingData);
        builder.AddComponentParameter(3, "LoadingProgressColor", Color.Info);
        builder.AddComponentParameter(4, "SortMode", SortMode.Multiple);
        // The grid calls this for each row, so it always reads the current SearchString.
        builder.AddComponentParameter(5, "QuickFilter", new Func<Invoice, bool>(FilterFunc));
        builder.AddComponentParameter(6, "Filterable", false);
        builder.AddComponentParameter(7, "Elevation", 0);
        builder.AddComponentParameter(8, "Hover", true);
        // Customer mode uses compact rows.
        builder.AddComponentParameter(9, "Dense", CustomerRequest);
        builder.AddAttribute(10, "ToolBarContent", (RenderFragment)BuildToolBar);
        builder.AddAttribute(25, "Columns", (RenderFragment)BuildColumns);
        builder.AddAttribute(86, "PagerContent", (RenderFragment)BuildPager);
        builder.CloseComponent();

        // The fetch control is rendered only when the user holds the given role.
        builder.OpenComponent<AuthorizationView<AuthRole>>(89);
        builder.AddComponentParameter(90, "Role", (AuthRole)41);
        builder.AddComponentParameter(91, "AuthorizedContent", (RenderFragment)(fetchBuilder =>
        {
            fetchBuilder.OpenComponent<TableItemsFetchControl<Invoice>>(92);
            // This passes the nullable list rather than the empty fallback, so "not loaded" stays
            // distinguishable from "loaded but empty".
            fetchBuilder.AddComponentParameter(93, "Items", StateInvoices);
            fetchBuilder.AddComponentParameter(94, "RefreshData", new Func<Task>(LoadData));
            fetchBuilder.AddComponentParameter(95, "IsLoading", LoadingData);
            fetchBuilder.AddComponentParameter(96, "ItemsName", "Invoices");
            fetchBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(98);
        builder.AddComponentParameter(99, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private void BuildToolBar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TablePrimaryButton>(11);
        builder.AddComponentParameter(12, "ButtonText", "Start Invoice");
        builder.AddComponentParameter(13, "PrimaryFunc", new Func<Task>(AddInvoice));
        builder.CloseComponent();

        builder.OpenComponent<MudSpacer>(15);
        builder.CloseComponent();

        builder.OpenComponent<TableSearchField>(17);
        builder.AddComponentParameter(18, "Placeholder", "Search by Invoice Id, Invoice Number, Customer Name, or Status");
        builder.AddComponentParameter(19, "SearchString", SearchString);
        // Because the callback is created with this component as receiver, it re-renders the table
        // after updating SearchString, and the grid then filters again.
        builder.AddComponentParameter(20, "SearchStringChanged",
            EventCallback.Factory.Create<string>(this, value => SearchString = value));
        builder.CloseComponent();

        builder.OpenComponent<TableRefreshButton>(22);
        builder.AddComponentParameter(23, "RefreshData", new Func<Task>(LoadData));
        builder.AddComponentParameter(24, "Loading", LoadingData);
        builder.CloseComponent();
    }

    private void BuildColumns(RenderTreeBuilder builder)
    {
        // Each column takes a display expression and a separate sort delegate. The sort delegate
        // can differ from what is shown.
        AddPropertyColumn(builder, 26, "Invoice", x => x.InvoiceNumber, x => x.InvoiceNumber);

        // The customer column is left out in customer mode, where every row belongs to the same
        // customer.
        if (!CustomerRequest)
            AddPropertyColumn(builder, 33, "Customer", x => x.Customer.Name, x => x.Customer.Name);

        AddPropertyColumn(builder, 40, "Status", x => x.Status, x => x.Status,
            context => statusBuilder =>
            {
                statusBuilder.OpenComponent<InvoiceStatusChip>(48);
                statusBuilder.AddComponentParameter(49, "Status", context.Item.Status);
                statusBuilder.CloseComponent();
            });

        // The cell shows a currency string, but sorting uses the numeric Total. Numeric sorting
        // puts 9 before 100, which sorting the text would not.
        AddPropertyColumn(builder, 51, "Total", x => x.Total.ToCurrency(), x => x.Total);

        AddPropertyColumn(builder, 59, "Pay By", x => x.DueDate, x => x.DueDate,
            context => dateBuilder =>
                dateBuilder.AddContent(67, context.Item.DueDate?.ToString(DateFormat)));

        // The paid date is converted from UTC to local time before formatting, while the due date
        // is formatted as stored. A null date renders an empty cell.
        AddPropertyColumn(builder, 69, "Paid On", x => x.DatePaidUtc, x => x.DatePaidUtc,
            context => dateBuilder =>
                dateBuilder.AddContent(77, context.Item.DatePaidUtc?.ToLocalTime().ToString(DateFormat)));

        builder.OpenComponent<TableActionColumn<Invoice>>(79);
        builder.AddAttribute(80, "ChildContent", (RenderFragment)(actionBuilder =>
        {
            actionBuilder.OpenComponent<TableActionColumnButton<Invoice>>(81);
            actionBuilder.AddComponentParameter(82, "Tooltip", "View Invoice");
            actionBuilder.AddComponentParameter(83, "HrefFunc", new Func<Invoice, string>(HrefFunc));
            actionBuilder.AddComponentParameter(84, "Icon", ViewIcon);
            actionBuilder.AddComponentParameter(85, "IconColor", Color.Success);
            actionBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Uses sequence numbers sequence through sequence+7, so each call's base must leave that range
    /// free. For example, the first column starts at 26 and the next begins at 33. Without a
    /// template, the column renders its Property value.
    /// </summary>
    private static void AddPropertyColumn<TProperty>(RenderTreeBuilder builder, int sequence, string title,
        Expression<Func<Invoice, TProperty>> property, Func<Invoice, object?> sortBy,
        RenderFragment<CellContext<Invoice>>? cellTemplate = null)
    {
        builder.OpenComponent<PropertyColumn<Invoice, TProperty>>(sequence);
        builder.AddComponentParameter(sequence + 1, "Title", title);
        builder.AddComponentParameter(sequence + 2, "Property", property);
        builder.AddComponentParameter(sequence + 3, "SortBy", sortBy);
        builder.AddComponentParameter(sequence + 4, "Filterable", (bool?)false);
        builder.AddComponentParameter(sequence + 5, "Hideable", (bool?)false);
        builder.AddComponentParameter(sequence + 6, "Sortable", (bool?)true);

        if (cellTemplate is not null)
            builder.AddComponentParameter(sequence + 7, "CellTemplate", cellTemplate);

        builder.CloseComponent();
    }

    private void BuildPager(RenderTreeBuilder builder)
    {
        // The pager is added only when the unfiltered list has more than 10 invoices. With exactly
        // 10, no pager is rendered.
        if (Invoices.Count <= 10)
            return;

        builder.OpenComponent<MudDataGridPager<Invoice>>(87);
        builder.CloseComponent();
    }

    /// <summary>
    /// A list already in state is reused. A new query happens here only when the list is null;
    /// after that, refreshing goes through the refresh controls.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        if (StateInvoices is not null) return;

        await LoadData();
    }

    private async Task LoadData()
    {
        // A second call while a query is running returns at once instead of sending a duplicate
        // request.
        if (LoadingData)
            return;

        LoadingData = true;
        StateHasChanged();

        // The request object held in invoice state is changed in place. Both IDs are overwritten
        // on every call. In all-invoices mode CustomerPId is set to null, so a customer filter
        // from an earlier customer-mode query does not carry over.
        var request = InvoiceState.Value.QueryInvoicesRequest;

        var merchantTerminal = MerchantTerminalState.Value.SelectedMerchantTerminal;
        var customer = CustomerState.Value.SelectedCustomer;

        // With no selected terminal, TerminalPId becomes null.
        request.TerminalPId = merchantTerminal?.PublicId;
        request.CustomerPId = CustomerRequest ? customer?.PublicId : null;

        var response = await InvoiceService.Query(request);

        // A failed query is shown to the user and the loaded list is kept as it was.
        if (!response.Succeeded)
        {
            SnackbarErrorHandler.ShowResult(response);
            LoadingData = false;
            StateHasChanged();
            return;
        }

        // The result goes to the state slice this table reads from, which makes StateInvoices
        // non-null from then on.
        if (CustomerRequest)
            Dispatcher.Dispatch(new UpdateCustomerInvoicesAction(response.Data));
        else
            Dispatcher.Dispatch(new UpdateInvoicesAction(response.Data));

        LoadingData = false;
        StateHasChanged();
    }

    /// <summary>
    /// Returns true when any field matches, ignoring case. The public ID, invoice number and status
    /// description must start with the search text, while the customer name only has to contain it.
    /// For example, "12" matches invoice number 123 but not 312, and "smi" matches the name "Jo
    /// Smith".
    /// </summary>
    private bool FilterFunc(Invoice invoice)
    {
        // An empty or whitespace search keeps every row.
        if (string.IsNullOrWhiteSpace(SearchString))
            return true;

        // ReSharper disable once InvertIf
        if (invoice.PublicId.Value.ToString().StartsWith(SearchString, StringComparison.InvariantCultureIgnoreCase)
            || invoice.InvoiceNumber.ToString().StartsWith(SearchString, StringComparison.InvariantCultureIgnoreCase)
            || invoice.Customer.Name.Contains(SearchString, StringComparison.InvariantCultureIgnoreCase)
            || invoice.Status.Description().StartsWith(SearchString, StringComparison.InvariantCultureIgnoreCase))
            return true;

        return false;
    }

    private string HrefFunc(Invoice invoice)
    {
        // Customer mode links to the invoice under its customer's route, built from the invoice's
        // own CustomerPId; otherwise it links to the general invoice route.
        return CustomerRequest
            ? MerchantRoutes.CustomerInvoice(invoice.CustomerPId, invoice.PublicId).Url
            : MerchantRoutes.Invoice(invoice.PublicId).Url;
    }

    private async Task AddInvoice()
    {
        // Customer mode skips the dialog and creates the invoice for the customer already selected
        // in state.
        if (CustomerRequest)
        {
            var customer = CustomerState.Value.SelectedCustomer;

            await CreateInvoice(customer!);
        }
        else
        {
            // The dialog gets CreateInvoice as its submit action, so creation runs with whichever
            // customer is picked there.
            await DialogService.ShowAsync<SelectInvoiceCustomerDialog>(string.Empty,
                new DialogParameters<SelectInvoiceCustomerDialog>
                {
                    { x => x.SubmitAction, CreateInvoice }
                });
        }
    }

    /// <summary>
    /// The overlay stays up only during the service call. ShowResult is called for both success and
    /// failure before the overlay is removed.
    /// </summary>
    private async Task CreateInvoice(Customer customer)
    {
        LoadOverlay = true;
        StateHasChanged();

        var createInvoiceRequest = new CreateInvoiceRequest(
            MerchantTerminalState.Value.SelectedMerchantTerminal?.PublicId,
            customer.PublicId);

        // The new invoice is tied to the selected terminal, which may be null, and to the given
        // customer.
        var response = await InvoiceService.Add(createInvoiceRequest);

        SnackbarErrorHandler.ShowResult(response);

        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
            return;

        // Dispatch the new invoice to the invoices
        if (CustomerState.Value.SelectedCustomer?.PublicId == customer.PublicId)
        {
            // The customer's list is updated only when the new invoice belongs to the customer
            // currently selected in state. The list is changed in place and then dispatched. If
            // the list is still null, the add is skipped and null is dispatched, so it stays
            // unloaded.
            CustomerState.Value.Invoices?.Add(response.Data);
            Dispatcher.Dispatch(new UpdateCustomerInvoicesAction(CustomerState.Value.Invoices!));
        }

        // The invoice is added to the general list in both modes, so the all-invoices table does
        // not need a fresh query to show it.
        InvoiceState.Value.Invoices?.Add(response.Data);
        Dispatcher.Dispatch(new UpdateInvoicesAction(InvoiceState.Value.Invoices!));

        // The target route comes from HrefFunc, so it follows the same customer-mode choice the
        // table's view links use.
        NavigationManager.NavigateTo(HrefFunc(response.Data));
    }
}
