/*
 * Shows stored cards in a MudDataGrid that runs in one of two modes, set by the cascading
 * CustomerRequest flag: merchant-wide cards from StoredCardState, or the selected customer's cards
 * from CustomerState, shown in dense rows without the Status and Address columns. A null list in
 * the chosen state means nothing has been fetched yet, so OnParametersSetAsync calls LoadData.
 * LoadData queries IStoredCardService and dispatches the result back into that same state, and the
 * Fluxor subscription then re-renders the grid. Filtering happens on the client through
 * FilterFunc, and the add and view buttons open drawers captured by reference during rendering.
 */
using PRIVETEC.Shared.Enums;
using MudBlazor;
using PRIVETEC.Shared.Merchant.Merchants;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.StoredCards;
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Expressions;
namespace PRIVETEC.Shared.RazorLib.Merchant.StoredCards.Tables;
public class StoredCardsTable : FluxorComponent
{
    /// <summary>
    /// Set by the reference capture in BuildRenderTree, which runs in the same render that creates
    /// the toolbar button calling AddStoredCard, so the field is filled before any click can reach
    /// it.
    /// </summary>
    private AddStoredCardDrawer _addStoredCardDrawer;

    private ViewStoredCardDrawer _viewStoredCardDrawer;

    [CascadingParameter]
    public AuthenticationState AuthState { get; set; }

    [CascadingParameter(Name = "CustomerRequest")]
    public bool CustomerRequest { get; set; }
    #region Properties
    /// <summary>
    /// Keeps LoadData from starting overlapping queries, and drives the spinners on the grid and
    /// the refresh button.
    /// </summary>
    private bool LoadingData { get; set; }
    /// <summary>
    /// Bound two-way to the toolbar search field. The change callback re-renders this component, so
    /// the grid applies FilterFunc again with the new text.
    /// </summary>
    private string SearchString { get; set; }

    /// <summary>
    /// Null means the store for the current mode has not been loaded, and OnParametersSetAsync uses
    /// that as its signal to fetch.
    /// </summary>
    List<StoredCard> StateStoredCards => !CustomerRequest
        ? StoredCardState.Value.StoredCards
        : CustomerState.Value.StoredCards;

    /// <summary>
    /// Swaps null for an empty list, so the grid's Items and the pager's Count check have a list
    /// before the first load finishes.
    /// </summary>
    private List<StoredCard> StoredCards => StateStoredCards ?? new();
    #endregion
    #region Fluxor
    [Inject]
    private IState<CustomerState> CustomerState { get; set; } = null!;
    [Inject]
    private IState<StoredCardState> StoredCardState { get; set; } = null!;
    [Inject]
    private IState<MerchantTerminalState> MerchantTerminalState { get; set; } = null!;
    #endregion
    #region Dispatch
    [Inject]
    private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
    [Inject]
    private IStoredCardService StoredCardService { get; set; } = null!;
    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;
    #endregion
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDataGrid<StoredCard>>(0);
        builder.AddComponentParameter(1, "Items", (IEnumerable<StoredCard>)StoredCards);
        builder.AddComponentParameter(2, "Loading", LoadingData);
        builder.AddComponentParameter(3, "LoadingProgressColor", Color.Info);
        builder.AddComponentParameter(4, "SortMode", SortMode.Multiple);
        builder.AddComponentParameter(5, "QuickFilter", new Func<StoredCard, bool>(FilterFunc));
        builder.AddComponentParameter(6, "Filterable", false);
        builder.AddComponentParameter(7, "Elevation", 0);
        builder.AddComponentParameter(8, "Hover", true);
        // Customer mode uses compact rows to go with its smaller set of columns.
        builder.AddComponentParameter(9, "Dense", CustomerRequest);
        builder.AddAttribute(10, "ToolBarContent", (RenderFragment)(toolBarBuilder =>
        {
            toolBarBuilder.OpenComponent<TablePrimaryButton>(11);
            toolBarBuilder.AddComponentParameter(12, "ButtonText", "Add Stored Card");
            toolBarBuilder.AddComponentParameter(13, "PrimaryAction", new Action(AddStoredCard));
            toolBarBuilder.CloseComponent();

            toolBarBuilder.OpenComponent<MudSpacer>(14);
            toolBarBuilder.CloseComponent();

            toolBarBuilder.OpenComponent<TableSearchField>(15);
            toolBarBuilder.AddComponentParameter(16, "Placeholder", "Search by Stored Card Id, Cardholder Name, Card Brand, Status, or Address");
            toolBarBuilder.AddComponentParameter(17, "SearchString", SearchString);
            toolBarBuilder.AddComponentParameter(18, "SearchStringChanged",
                EventCallback.Factory.Create<string>(this, value => SearchString = value));
            toolBarBuilder.CloseComponent();

            toolBarBuilder.OpenComponent<TableRefreshButton>(19);
            toolBarBuilder.AddComponentParameter(20, "RefreshData", new Func<Task>(LoadData));
            toolBarBuilder.AddComponentParameter(21, "Loading", LoadingData);
            toolBarBuilder.CloseComponent();
        }));
        builder.AddAttribute(22, "Columns", (RenderFragment)BuildColumns);
        builder.AddAttribute(23, "PagerContent", (RenderFragment)(pagerBuilder =>
        {
            // The pager is added only when there are more than ten rows. For example, 10 cards
            // render no pager and 11 render one.
            if (StoredCards.Count > 10)
            {
                pagerBuilder.OpenComponent<MudDataGridPager<StoredCard>>(24);
                pagerBuilder.CloseComponent();
            }
        }));
        builder.CloseComponent();

        // Only users with ViewStoredCard see the fetch control. It gets the raw, possibly null
        // list instead of the empty-list fallback that the grid receives.
        builder.OpenComponent<AuthorizationView<AuthRole>>(25);
        builder.AddComponentParameter(26, "Role", AuthRole.ViewStoredCard);
        builder.AddAttribute(27, "AuthorizedContent", (RenderFragment)(authBuilder =>
        {
            authBuilder.OpenComponent<TableItemsFetchControl<StoredCard>>(28);
            authBuilder.AddComponentParameter(29, "Items", StateStoredCards);
            authBuilder.AddComponentParameter(30, "RefreshData", new Func<Task>(LoadData));
            authBuilder.AddComponentParameter(31, "IsLoading", LoadingData);
            authBuilder.AddComponentParameter(32, "ItemsName", "Stored Cards");
            authBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<AddStoredCardDrawer>(33);
        builder.AddComponentReferenceCapture(34, value => _addStoredCardDrawer = (AddStoredCardDrawer)value);
        builder.CloseComponent();

        builder.OpenComponent<ViewStoredCardDrawer>(35);
        builder.AddComponentReferenceCapture(36, value => _viewStoredCardDrawer = (ViewStoredCardDrawer)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Columns are emitted in display order. In customer mode the Status and Address columns are
    /// skipped, and their sequence numbers stay unused instead of being reassigned, so the
    /// remaining columns keep the same numbers from render to render.
    /// </summary>
    private void BuildColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PropertyColumn<StoredCard, string>>(0);
        builder.AddComponentParameter(1, "Title", "Cardholder");
        // Only the Cardholder column sets an initial direction, so the grid starts out sorted by
        // name, ascending.
        builder.AddComponentParameter(2, "Property", (Expression<Func<StoredCard, string>>)(x => x.FullName));
        builder.AddComponentParameter(3, "SortBy", new Func<StoredCard, object>(x => x.FullName));
        builder.AddComponentParameter(4, "InitialDirection", SortDirection.Ascending);
        builder.AddComponentParameter(5, "Filterable", (bool?)false);
        builder.AddComponentParameter(6, "Hideable", (bool?)false);
        builder.AddComponentParameter(7, "Sortable", (bool?)true);
        builder.CloseComponent();

        if (!CustomerRequest)
        {
            builder.OpenComponent<TemplateColumn<StoredCard>>(8);
            builder.AddComponentParameter(9, "Title", "Status");
            builder.AddComponentParameter(10, "SortBy", new Func<StoredCard, object>(x => x.Status));
            builder.AddComponentParameter(11, "Filterable", (bool?)false);
            builder.AddComponentParameter(12, "Hideable", (bool?)false);
            builder.AddComponentParameter(13, "Sortable", (bool?)true);
            builder.AddComponentParameter(14, "CellTemplate", (RenderFragment<CellContext<StoredCard>>)(context => cellBuilder =>
            {
                cellBuilder.OpenComponent<StoredCardStatusChip>(15);
                cellBuilder.AddComponentParameter(16, "StoredCard", context.Item);
                cellBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        builder.OpenComponent<PropertyColumn<StoredCard, string>>(17);
        builder.AddComponentParameter(18, "Title", "Card Number");
        builder.AddComponentParameter(19, "Property", (Expression<Func<StoredCard, string>>)(x => x.MaskedCard));
        builder.AddComponentParameter(20, "SortBy", new Func<StoredCard, object>(x => x.MaskedCard));
        builder.AddComponentParameter(21, "Filterable", (bool?)false);
        builder.AddComponentParameter(22, "Hideable", (bool?)false);
        builder.AddComponentParameter(23, "Sortable", (bool?)true);
        builder.CloseComponent();

        builder.OpenComponent<PropertyColumn<StoredCard, string>>(24);
        builder.AddComponentParameter(25, "Title", "Expiration");
        // The column shows MM/yy text but sorts by the underlying date, so cards sort in date
        // order. Sorting the text would put a January card of a later year ahead of a December
        // card of an earlier year.
        builder.AddComponentParameter(26, "Property", (Expression<Func<StoredCard, string>>)(x => x.ExpirationDate.Value.ToString("MM/yy")));
        builder.AddComponentParameter(27, "SortBy", new Func<StoredCard, object>(x => x.ExpirationDate));
        builder.AddComponentParameter(28, "Filterable", (bool?)false);
        builder.AddComponentParameter(29, "Hideable", (bool?)false);
        builder.AddComponentParameter(30, "Sortable", (bool?)true);
        builder.CloseComponent();

        builder.OpenComponent<PropertyColumn<StoredCard, string>>(31);
        builder.AddComponentParameter(32, "Title", "Card Brand");
        // The cell shows the enum's description, but sorting uses the enum value itself, so the
        // order follows the enum's numeric values and not the description text.
        builder.AddComponentParameter(33, "Property", (Expression<Func<StoredCard, string>>)(x => x.CardBrand.Description()));
        builder.AddComponentParameter(34, "SortBy", new Func<StoredCard, object>(x => x.CardBrand));
        builder.AddComponentParameter(35, "Filterable", (bool?)false);
        builder.AddComponentParameter(36, "Hideable", (bool?)false);
        builder.AddComponentParameter(37, "Sortable", (bool?)true);
        builder.CloseComponent();

        if (!CustomerRequest)
        {
            builder.OpenComponent<TemplateColumn<StoredCard>>(38);
            builder.AddComponentParameter(39, "Title", "Address");
            // Sorting uses the full address, while the cell shows only address lines one and two,
            // each in its own div.
            builder.AddComponentParameter(40, "SortBy", new Func<StoredCard, object>(x => x.Address.FullAddress));
            builder.AddComponentParameter(41, "Filterable", (bool?)false);
            builder.AddComponentParameter(42, "Hideable", (bool?)false);
            builder.AddComponentParameter(43, "Sortable", (bool?)true);
            builder.AddComponentParameter(44, "CellTemplate", (RenderFragment<CellContext<StoredCard>>)(context => cellBuilder =>
            {
                cellBuilder.OpenElement(45, "div");
                cellBuilder.AddContent(46, context.Item.Address.AddressLine1);
                cellBuilder.CloseElement();
                cellBuilder.OpenElement(47, "div");
                cellBuilder.AddContent(48, context.Item.Address.AddressLine2);
                cellBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }

        builder.OpenComponent<TableActionColumn<StoredCard>>(49);
        builder.AddAttribute(50, "ChildContent", (RenderFragment)(actionBuilder =>
        {
            actionBuilder.OpenComponent<TableActionColumnButton<StoredCard>>(51);
            actionBuilder.AddComponentParameter(52, "Tooltip", "View Stored Card");
            actionBuilder.AddComponentParameter(53, "OnClickAction", new Action<StoredCard>(ViewStoredCard));
            actionBuilder.AddComponentParameter(54, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>");
            actionBuilder.AddComponentParameter(55, "IconColor", Color.Success);
            actionBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();

        // Skips the query once the state holds any list, even an empty one. After a failed load
        // the list stays null, so the next parameter change tries again.
        if (StateStoredCards is not null)
            return;

        await LoadData();
    }
    #region Methods
    private async Task LoadData()
    {
        // Returns early while a query is still running, for example when refresh is clicked a
        // second time before the first call returns.
        if (LoadingData)
            return;

        // Users without ViewStoredCard get no query and no message, and the grid stays on the
        // empty fallback.
        if (!AuthState.User.IsInRole(AuthRole.ViewStoredCard))
            return;

        LoadingData = true;
        // Rendering here makes the spinner appear before the await hands back control.
        StateHasChanged();

        // Sets the filters on the request taken from StoredCardState before sending it: the
        // selected terminal's id, or null when no terminal is selected, and the customer id only
        // in customer mode.
        var request = StoredCardState.Value.QueryStoredCardsRequest;
        request.TerminalPId = MerchantTerminalState.Value.SelectedMerchantTerminal?.PublicId;
        request.CustomerPId = !CustomerRequest
            ? null
            : CustomerState.Value.SelectedCustomer?.PublicId;

        var response = await StoredCardService.Query(request);
        // The response goes to the snackbar handler whether or not it succeeded.
        SnackbarErrorHandler.ShowResult(response);

        // Loading is cleared before the success check, so a failed query does not leave the
        // spinner running.
        LoadingData = false;
        StateHasChanged();

        if (!response.Succeeded)
            return;

        // Dispatches to the store this mode reads from. That makes StateStoredCards non-null,
        // which stops OnParametersSetAsync from fetching again.
        if (CustomerRequest)
        {
            Dispatcher.Dispatch(new UpdateCustomerStoredCardsAction(
                response.Data));
        }
        else
        {
            Dispatcher.Dispatch(new UpdateStoredCardsAction(
                response.Data));
        }
    }

    private void AddStoredCard()
    {
        _addStoredCardDrawer.OpenDrawer();
    }

    private void ViewStoredCard(StoredCard storedCard)
    {
        _viewStoredCardDrawer.OpenDrawer(storedCard);
    }
    #endregion
    /// <summary>
    /// Every card passes when the search text is empty or whitespace. The id and the brand
    /// description must start with the text, while the name, masked number and full address may
    /// contain it anywhere, all ignoring case. For example, "12" matches an id that begins with 12
    /// but not one with 12 only in the middle, yet it matches a masked number with 12 anywhere.
    /// </summary>
    private bool FilterFunc(StoredCard storedCard)
    {
        if (string.IsNullOrWhiteSpace(SearchString))
            return true;
        
        if (storedCard.PublicId!.Value.ToString().StartsWith(SearchString, StringComparison.InvariantCultureIgnoreCase))
            return true;

        if (storedCard.FullName.Contains(SearchString, StringComparison.InvariantCultureIgnoreCase))
            return true;

        if (storedCard.CardBrand.Description().StartsWith(SearchString, StringComparison.InvariantCultureIgnoreCase))
            return true;

        if (storedCard.MaskedCard.Contains(SearchString, StringComparison.InvariantCultureIgnoreCase))
            return true;

        if (storedCard.Address.FullAddress.Contains(SearchString, StringComparison.InvariantCultureIgnoreCase))
            return true;
        
        return false;
    }
}
