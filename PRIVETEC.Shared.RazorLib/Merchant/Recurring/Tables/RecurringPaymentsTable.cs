/*
 * Shows recurring payments (subscriptions) in a MudBlazor data grid, reading the rows from the
 * Fluxor store. When the cascaded CustomerRequest flag is true, the rows come from customer state;
 * otherwise they come from recurring-payment state. On initialization the component fetches data
 * only if the chosen slice is still null. LoadData fills the stored query request with the
 * selected terminal and, in customer mode, the selected customer, calls the recurring service and
 * dispatches the result back to the same slice, which makes the grid re-render. The toolbar search
 * text drives a client-side quick filter, and the add and view drawers are captured by reference
 * during rendering and opened later from the toolbar button and the row action.
 */
using Fluxor.Blazor.Web.Components;
using MudBlazor;
using PRIVETEC.Shared.RazorLib.Controls;
using PRIVETEC.Shared.RazorLib.Merchant.Recurring.Components;
using PRIVETEC.Shared.Client.Merchant.Recurring;
using Fluxor;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.RecurringPaymentCase;
using PRIVETEC.Shared.Merchant.Recurring;
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.Shared.RazorLib.Merchant.Recurring.Tables;

public class RecurringPaymentsTable : FluxorComponent
{
    /// <summary>
    /// SVG path markup passed as the Icon parameter of the row's view action button.
    /// </summary>
    private const string ViewIcon =
        "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>";

    [Inject] private IRecurringService RecurringService { get; set; } = null!;

    [Inject] private IState<CustomerState> CustomerState { get; set; } = null!;
    [Inject] private IState<RecurringPaymentState> RecurringPaymentState { get; set; } = null!;
    [Inject] private IState<MerchantTerminalState> MerchantTerminalState { get; set; } = null!;

    [Inject] private IDispatcher Dispatcher { get; set; } = null!;

    /// <summary>
    /// Cascaded by name from an ancestor. When true, the table shows one customer's subscriptions:
    /// rows come from customer state, the query is limited to the selected customer, the grid is
    /// dense, and the Address and Start Date columns are left out.
    /// </summary>
    [CascadingParameter(Name = "CustomerRequest")]
    public bool CustomerRequest { get; set; }

    /// <summary>
    /// True while LoadData awaits the service. The grid, the refresh button and the fetch control
    /// all receive it, so they show progress together.
    /// </summary>
    private bool LoadingData { get; set; }
    /// <summary>
    /// Assigned by the reference capture in BuildRenderTree, so it is only set once the first
    /// render has run; AddRecurring relies on that.
    /// </summary>
    private AddRecurringDrawer _addRecurringDrawer = null!;

    private ViewRecurringDrawer _viewRecurringDrawer = null!;

    /// <summary>
    /// Bound to the toolbar search field. It starts null, which FilterFunc treats the same as an
    /// empty search.
    /// </summary>
    private string SearchString { get; set; } = null!;

    /// <summary>
    /// Null means the slice for the current mode has not been loaded yet. OnInitializedAsync uses
    /// this to decide whether to fetch, and the fetch control receives the raw value.
    /// </summary>
    private List<RecurringPayment>? StatePayments
    {
        get
        {
            return CustomerRequest == false
                ? RecurringPaymentState.Value.RecurringPayments
                : CustomerState.Value.RecurringPayments;
        }
    }

    /// <summary>
    /// Falls back to an empty list, so the grid items and the pager's count check never see null.
    /// </summary>
    private List<RecurringPayment> Payments => StatePayments ?? new List<RecurringPayment>();

    /// <summary>
    /// The render tree is built by hand. Each sequence number is fixed per call site so Blazor's
    /// diff can match frames between renders, and nested fragments keep their own distinct numbers.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDataGrid<RecurringPayment>>(0);
        builder.AddComponentParameter(1, "Items", (IEnumerable<RecurringPayment>)Payments);
        builder.AddComponentParameter(2, "Loading", LoadingData);
        builder.AddComponentParameter(3, "LoadingProgressColor", Color.Info);
        builder.AddComponentParameter(4, "SortMode", SortMode.Multiple);
        // The grid runs FilterFunc against each item when it renders, so typing a search narrows
        // the rows already loaded without issuing a new query.
        builder.AddComponentParameter(5, "QuickFilter", new Func<RecurringPayment, bool>(FilterFunc));
        builder.AddComponentParameter(6, "Elevation", 0);
        builder.AddComponentParameter(7, "Filterable", false);
        builder.AddComponentParameter(8, "Hover", true);
        builder.AddComponentParameter(9, "Dense", CustomerRequest);
        builder.AddAttribute(10, "ToolBarContent", (RenderFragment)BuildToolBar);
        builder.AddAttribute(25, "Columns", (RenderFragment)BuildColumns);
        // The pager is rendered only above ten rows: with 10 payments there is no pager, with 11
        // there is one.
        builder.AddAttribute(82, "PagerContent", (RenderFragment)(pager =>
        {
            if (Payments.Count > 10)
            {
                pager.OpenComponent<MudDataGridPager<RecurringPayment>>(83);
                pager.CloseComponent();
            }
        }));
        builder.CloseComponent();

        // The fetch control is rendered only for users who pass the ViewRecurring role check.
        builder.OpenComponent<AuthorizationView<AuthRole>>(85);
        builder.AddComponentParameter(86, "Role", AuthRole.ViewRecurring);
        builder.AddAttribute(87, "AuthorizedContent", (RenderFragment)(content =>
        {
            content.OpenComponent<TableItemsFetchControl<RecurringPayment>>(88);
            // Passes StatePayments rather than Payments, so the control receives null for an
            // unloaded list instead of an empty one.
            content.AddComponentParameter(89, "Items", StatePayments);
            content.AddComponentParameter(90, "RefreshData", new Func<Task>(LoadData));
            content.AddComponentParameter(91, "IsLoading", LoadingData);
            content.AddComponentParameter(92, "ItemsName", "Subscriptions");
            content.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<AddRecurringDrawer>(94);
        builder.AddComponentParameter(95, "RecurringPaymentType", RecurringPaymentType.Recurring);
        builder.AddComponentReferenceCapture(96, drawer => _addRecurringDrawer = (AddRecurringDrawer)drawer);
        builder.CloseComponent();

        builder.OpenComponent<ViewRecurringDrawer>(98);
        builder.AddComponentReferenceCapture(99, drawer => _viewRecurringDrawer = (ViewRecurringDrawer)drawer);
        builder.CloseComponent();
    }

    private void BuildToolBar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TablePrimaryButton>(11);
        builder.AddComponentParameter(12, "ButtonText", "Add Subscription");
        builder.AddComponentParameter(13, "PrimaryAction", new Action(AddRecurring));
        builder.CloseComponent();

        builder.OpenComponent<MudSpacer>(15);
        builder.CloseComponent();

        builder.OpenComponent<TableSearchField>(17);
        builder.AddComponentParameter(18, "Placeholder", "Search by Subscription Id, Cardholder Name, Status, or Type");
        builder.AddComponentParameter(19, "SearchString", SearchString);
        // The callback is created with this component as its receiver, so Blazor re-renders the
        // table after each change and the quick filter runs again with the new text.
        builder.AddComponentParameter(20, "SearchStringChanged",
            EventCallback.Factory.Create<string>(this, value => { SearchString = value; }));
        builder.CloseComponent();

        builder.OpenComponent<TableRefreshButton>(22);
        builder.AddComponentParameter(23, "RefreshData", new Func<Task>(LoadData));
        builder.AddComponentParameter(24, "Loading", LoadingData);
        builder.CloseComponent();
    }

    private void BuildColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PropertyColumn<RecurringPayment, string>>(26);
        builder.AddComponentParameter(27, "Title", "Cardholder");
        builder.AddComponentParameter(28, "Property", (System.Linq.Expressions.Expression<Func<RecurringPayment, string>>)(x => x.FullName));
        builder.AddComponentParameter(29, "SortBy", new Func<RecurringPayment, object>(x => x.FullName));
        builder.AddComponentParameter(30, "Filterable", (bool?)false);
        builder.AddComponentParameter(31, "ShowColumnOptions", (bool?)false);
        builder.AddComponentParameter(32, "Sortable", (bool?)true);
        builder.CloseComponent();

        // The address column appears only in the merchant-wide view.
        if (!CustomerRequest)
        {
            builder.OpenComponent<TemplateColumn<RecurringPayment>>(33);
            builder.AddComponentParameter(34, "Title", "Address");
            builder.AddComponentParameter(35, "SortBy", new Func<RecurringPayment, object>(x => x.Address.FullAddress));
            builder.AddComponentParameter(36, "Filterable", (bool?)false);
            builder.AddComponentParameter(37, "ShowColumnOptions", (bool?)false);
            builder.AddComponentParameter(38, "Sortable", (bool?)true);
            // The cell shows the two address lines as separate divs, while sorting uses
            // FullAddress.
            builder.AddComponentParameter(39, "CellTemplate", (RenderFragment<CellContext<RecurringPayment>>)(context => cell =>
            {
                cell.OpenElement(40, "div");
                cell.AddContent(41, context.Item.Address.AddressLine1);
                cell.CloseElement();
                cell.OpenElement(43, "div");
                cell.AddContent(44, context.Item.Address.AddressLine2);
                cell.CloseElement();
            }));
            builder.CloseComponent();
        }

        builder.OpenComponent<PropertyColumn<RecurringPayment, string>>(45);
        builder.AddComponentParameter(46, "Title", "Card Number");
        builder.AddComponentParameter(47, "Property", (System.Linq.Expressions.Expression<Func<RecurringPayment, string>>)(x => x.MaskedCard));
        builder.AddComponentParameter(48, "SortBy", new Func<RecurringPayment, object>(x => x.MaskedCard));
        builder.AddComponentParameter(49, "Filterable", (bool?)false);
        builder.AddComponentParameter(50, "ShowColumnOptions", (bool?)false);
        builder.AddComponentParameter(51, "Sortable", (bool?)true);
        builder.CloseComponent();

        builder.OpenComponent<PropertyColumn<RecurringPayment, string>>(53);
        builder.AddComponentParameter(54, "Title", "Amount");
        // The amount is shown as formatted currency text but sorted by the raw TotalAmount, so the
        // order follows the number and not the text.
        builder.AddComponentParameter(55, "Property", (System.Linq.Expressions.Expression<Func<RecurringPayment, string>>)(x => x.TotalAmount.ToCurrency()));
        builder.AddComponentParameter(56, "SortBy", new Func<RecurringPayment, object>(x => x.TotalAmount));
        builder.AddComponentParameter(57, "Filterable", (bool?)false);
        builder.AddComponentParameter(58, "ShowColumnOptions", (bool?)false);
        builder.AddComponentParameter(59, "Sortable", (bool?)true);
        builder.CloseComponent();

        builder.OpenComponent<PropertyColumn<RecurringPayment, string>>(61);
        builder.AddComponentParameter(62, "Title", "Billing Cycle");
        builder.AddComponentParameter(63, "Property", (System.Linq.Expressions.Expression<Func<RecurringPayment, string>>)(x => x.BillingCycle.Description()));
        // Sorted by the BillingCycle value itself rather than by its description text.
        builder.AddComponentParameter(64, "SortBy", new Func<RecurringPayment, object>(x => x.BillingCycle));
        builder.AddComponentParameter(65, "Filterable", (bool?)false);
        builder.AddComponentParameter(66, "ShowColumnOptions", (bool?)false);
        builder.AddComponentParameter(67, "Sortable", (bool?)true);
        builder.CloseComponent();

        if (!CustomerRequest)
        {
            builder.OpenComponent<PropertyColumn<RecurringPayment, string>>(68);
            builder.AddComponentParameter(69, "Title", "Start Date");
            // Sorting by the text would order rows by weekday name first, because the format
            // begins with "dddd". Sorting by StartDate keeps the order chronological.
            builder.AddComponentParameter(70, "Property", (System.Linq.Expressions.Expression<Func<RecurringPayment, string>>)(x => x.StartDate.ToString("dddd, MMM dd, yyyy")));
            builder.AddComponentParameter(71, "SortBy", new Func<RecurringPayment, object>(x => x.StartDate));
            builder.AddComponentParameter(72, "Filterable", (bool?)false);
            builder.AddComponentParameter(73, "ShowColumnOptions", (bool?)false);
            builder.AddComponentParameter(74, "Sortable", (bool?)true);
            builder.CloseComponent();
        }

        builder.OpenComponent<TableActionColumn<RecurringPayment>>(75);
        builder.AddAttribute(76, "ChildContent", (RenderFragment)(actions =>
        {
            actions.OpenComponent<TableActionColumnButton<RecurringPayment>>(77);
            actions.AddComponentParameter(78, "Tooltip", "View Subscription");
            // Clicking passes that row's payment to ViewRecurring, which opens it in the view
            // drawer.
            actions.AddComponentParameter(79, "OnClickFunc", new Func<RecurringPayment, Task>(ViewRecurring));
            actions.AddComponentParameter(80, "Icon", ViewIcon);
            actions.AddComponentParameter(81, "IconColor", Color.Success);
            actions.CloseComponent();
        }));
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        // Skips the fetch when the store already holds a list for this mode, so returning to the
        // page reuses it. The refresh button and the fetch control call LoadData to force a
        // reload.
        if (StatePayments is not null)
            return;

        await LoadData();
    }

    private async Task LoadData()
    {
        // Re-renders before the await, so the loading indicators are visible while the query runs.
        LoadingData = true;
        StateHasChanged();

        // The filter ids are set directly on the request object read from recurring-payment state,
        // and that same object is then sent to the service.
        var queryRequest = RecurringPaymentState.Value.QueryRecurringPaymentsRequest;
        var terminal = MerchantTerminalState.Value.SelectedMerchantTerminal;
        var customer = CustomerState.Value.SelectedCustomer;

        queryRequest.TerminalPId = terminal?.PublicId;
        // The customer id is set only in customer mode. Otherwise it is null, so the merchant-wide
        // query is not narrowed to one customer.
        queryRequest.CustomerPId = CustomerRequest ? customer?.PublicId : null;

        var result = await RecurringService.Query(queryRequest);


        // The result is dispatched to the same slice that StatePayments reads for this mode, so
        // the new rows reach the grid through the state change.
        if (CustomerRequest)
        {
            Dispatcher.Dispatch(new PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Recurring.UpdateCustomerRecurringPaymentsAction(result.Data!));
        }
        else
        {
            Dispatcher.Dispatch(new PRIVETEC.Shared.Client.Store.Store.Merchant.RecurringPaymentCase.Actions.UpdateRecurringPaymentsAction(result.Data!));
        }

        // LoadingData is cleared and the component re-rendered only after the dispatch, so the
        // indicators stop once the data has been handed to the store.
        LoadingData = false;
        StateHasChanged();
    }

    private void AddRecurring()
    {
        // Opens the drawer captured during rendering. It is set up for the Recurring payment type.
        _addRecurringDrawer.OpenDrawer();
    }

    private async Task ViewRecurring(RecurringPayment recurringPayment)
    {
        // Opens the view drawer for the clicked row.
        await _viewRecurringDrawer.OpenDrawer(recurringPayment);
    }

    /// <summary>
    /// Quick filter, case-insensitive with invariant culture. A row matches if its public id starts
    /// with the text, or if the text appears anywhere in the full name, masked card or full
    /// address. For example, "smi" matches the name "John Smith", while an id is matched only from
    /// its first character.
    /// </summary>
    private bool FilterFunc(RecurringPayment recurringPayment)
    {
        if (string.IsNullOrWhiteSpace(SearchString))
            return true;

        if (recurringPayment.PublicId.Value.ToString().StartsWith(SearchString, StringComparison.InvariantCultureIgnoreCase))
            return true;

        if (recurringPayment.FullName.Contains(SearchString, StringComparison.InvariantCultureIgnoreCase))
            return true;

        if (recurringPayment.MaskedCard.Contains(SearchString, StringComparison.InvariantCultureIgnoreCase))
            return true;

        if (recurringPayment.Address.FullAddress.Contains(SearchString, StringComparison.InvariantCultureIgnoreCase))
            return true;

        return false;
    }
}
