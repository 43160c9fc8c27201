/*
 * A hand-built MudBlazor grid listing the payrolls held in the Fluxor PayrollState, written as a
 * Blazor component in BuildRenderTree rather than markup. On first initialization it fetches
 * payrolls only if the state has never been loaded. After that the grid always reads from state,
 * and FluxorComponent re-renders when that state changes. The toolbar opens a filter drawer
 * captured by reference, toggles amendment payrolls by dispatching the shared request, searches
 * rows in memory through FilterFunc, and refreshes data. Each row offers a copy action, which
 * shows an overlay and navigates to the new payroll on success, plus a link to manage or review
 * it.
 */
using MudBlazor;

using Fluxor;
using Fluxor.Blazor.Web.Components;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Requests.Payroll;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.RazorLib.Payroll.Drawers;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Utilities.Chips;

using PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.PaySchedule;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase;

namespace PRIVETEC.Shared.RazorLib.Payroll.DataGrids;

public class PayrollsDataGrid : FluxorComponent
{
    /// <summary>
    /// Assigned by the reference capture in BuildRenderTree, so it stays null until the first
    /// render has finished; OpenPayrollsFilter guards for that.
    /// </summary>
    private EditGetAllPayrollsRequestDrawer _editGetAllPayrollsRequestDrawer;

    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;
    [Inject]
    public NavigationManager NavigationManager { get; set; } = null!;

    [Inject]
    public PayrollCommands PayrollCommands { get; set; } = null!;
    [Inject]
    public PayrollQueries PayrollQueries { get; set; } = null!;
    [Inject]
    public PayScheduleQueries PayScheduleQueries { get; set; } = null!;

    [Inject]
    public IState<BusinessState> BusinessState { get; set; } = null!;
    [Inject]
    public IState<PayrollState> PayrollState { get; set; } = null!;
    [Inject]
    public IState<PayScheduleState> PayScheduleState { get; set; } = null!;

    // Computed

    private List<CheckPayroll> Payrolls => PayrollState.Value.CheckPayrolls ?? new List<CheckPayroll>();

    // Models

    public GetAllPayrollRequest GetAllPayrollRequest => PayrollState.Value.GetAllPayrollsRequest;

    /// <summary>
    /// A null list means the payrolls were never fetched. An empty list counts as loaded, so
    /// returning to the page with cached state does not fetch again.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        if (PayrollState.Value.CheckPayrolls is null)
        {
            await RefreshData();
        }

        await base.OnInitializedAsync();
    }

    /// <summary>
    /// Drives the grid's Loading parameter and hides the empty-state panel while a fetch is
    /// running.
    /// </summary>
    private bool LoadingData { get; set; } = false;

    /// <summary>
    /// Used for the first load and by both refresh buttons. Raised through an EventCallback, the
    /// component renders once at the await, so the grid shows as loading, and again when the fetch
    /// completes.
    /// </summary>
    private async Task RefreshData()
    {
        LoadingData = true;

        // The returned value is discarded; the grid reads CheckPayrolls from PayrollState
        // afterward.
        await PayrollQueries.GetAll(null, false, true);

        LoadingData = false;
    }

    public void OpenPayrollsFilter()
    {
        _editGetAllPayrollsRequestDrawer?.OpenDrawer();
    }

    /// <summary>
    /// Both empty and null mean no filtering; the clear button sets null and typing sets the typed
    /// text.
    /// </summary>
    private string? _searchString = "";

    /// <summary>
    /// Called by the grid for each row. A row matches if any one test succeeds, checked in order:
    /// status description as a prefix, formatted payday anywhere in the text, or Id as a prefix.
    /// Because the payday format starts with the weekday name, searching "fri" matches every
    /// payroll paid on a Friday. A null Payday skips its test through the ?? false.
    /// </summary>
    private bool FilterFunc(CheckPayroll payroll)
    {
        if (string.IsNullOrWhiteSpace(_searchString))
            return true;

        if (payroll.Status.Description().StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;

        if (payroll.Payday?.ToString("dddd, MMM dd, yyyy").Contains(_searchString, StringComparison.OrdinalIgnoreCase) ?? false)
            return true;

        if (payroll.Id.StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;

        return false;
    }

    /// <summary>
    /// Controls the LoadingOverlay rendered at the end of BuildRenderTree; only CopyPayroll changes
    /// it.
    /// </summary>
    private bool LoadOverlay { get; set; } = false;

    /// <summary>
    /// Keeps no local copy. The getter reads the flag from the request in state, and the setter
    /// routes through the dispatch, so the switch always shows what PayrollState holds.
    /// </summary>
    bool ShowAmendmentPayrolls
    {
        get => GetAllPayrollRequest.ShowAmendmentPayrolls;
        set
        {
            ToggleShowAmendmentPayrolls(value);
        }
    }

    private void ToggleShowAmendmentPayrolls(bool showAmendmentPayrolls)
    {
        // Writes onto the request instance taken from PayrollState, then dispatches that same
        // instance to handlers of UpdateGetAllPayrollsRequestAction.
        GetAllPayrollRequest.ShowAmendmentPayrolls = showAmendmentPayrolls;

        Dispatcher.Dispatch(new UpdateGetAllPayrollsRequestAction(GetAllPayrollRequest));
    }

    /// <summary>
    /// The first StateHasChanged makes the overlay appear before the copy request is awaited. On
    /// failure the overlay is simply removed and the user stays on this grid.
    /// </summary>
    public async Task CopyPayroll(CheckPayroll payroll)
    {
        LoadOverlay = true;
        StateHasChanged();

        var addPayrollResponseHttpResult = await PayrollCommands.Copy(
            payroll.Id,
            updateState: false);

        if (addPayrollResponseHttpResult.Succeeded)
        {
            // On success the browser leaves this page for the route built from the new payroll's
            // Id.
            NavigationManager.NavigateTo(
                PayrollRoutes.Payroll(addPayrollResponseHttpResult.Data.CheckPayroll.Id, true).Url);
        }

        LoadOverlay = false;
        StateHasChanged();
    }

    /// <summary>
    /// Sequence numbers are fixed literals, as the diffing algorithm needs stable values across
    /// renders. The grid is always rendered. A status panel follows only when there are no payrolls
    /// and no fetch is running. The drawer and overlay come last on every render, so the drawer
    /// reference persists.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDataGrid<CheckPayroll>>(0);
        builder.AddComponentParameter(1, "Items", Payrolls);
        builder.AddComponentParameter(2, "Bordered", false);
        builder.AddComponentParameter(3, "Outlined", false);
        builder.AddComponentParameter(4, "Elevation", 0);
        builder.AddComponentParameter(5, "Hover", true);
        builder.AddComponentParameter(6, "Loading", LoadingData);
        // The grid calls this per item on each render, so a change to _searchString takes effect
        // on the next render.
        builder.AddComponentParameter(7, "QuickFilter", new Func<CheckPayroll, bool>(FilterFunc));
        builder.AddComponentParameter(8, "ToolBarContent", (RenderFragment)RenderToolBar);
        builder.AddComponentParameter(9, "Columns", (RenderFragment)RenderColumns);
        builder.AddComponentParameter(10, "PagerContent", (RenderFragment)RenderPager);
        builder.CloseComponent();

        // False for both a null list and an empty one; the branch below tells those apart.
        var hasPayrolls = PayrollState.Value.CheckPayrolls?.Any() ?? false;

        if (!hasPayrolls && !LoadingData)
        {
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "d-flex flex-column py-6");

            // Non-null but empty means a fetch returned nothing, so only a message is shown. Null
            // means never loaded, so a fetch button is offered too.
            if (PayrollState.Value.CheckPayrolls is not null)
            {
                builder.OpenComponent<MudText>(13);
                builder.AddComponentParameter(14, "Class", "mx-auto");
                builder.AddComponentParameter(15, "Typo", Typo.h6);
                builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(text => text.AddContent(0, "No Payrolls Found")));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<MudText>(17);
                builder.AddComponentParameter(18, "Class", "mb-3 mx-auto");
                builder.AddComponentParameter(19, "Typo", Typo.h6);
                builder.AddComponentParameter(20, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Payrolls Not Loaded")));
                builder.CloseComponent();

                builder.OpenComponent<MudButton>(21);
                builder.AddComponentParameter(22, "Class", "mx-auto");
                builder.AddComponentParameter(23, "Color", Color.Primary);
                builder.AddComponentParameter(24, "Variant", Variant.Filled);
                builder.AddComponentParameter(25, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
                builder.AddComponentParameter(26, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Fetch Payrolls")));
                builder.CloseComponent();
            }

            builder.CloseElement();
        }

        builder.OpenComponent<EditGetAllPayrollsRequestDrawer>(27);
        // Stores the drawer instance so OpenPayrollsFilter can call OpenDrawer on it.
        builder.AddComponentReferenceCapture(28, drawer => _editGetAllPayrollsRequestDrawer = (EditGetAllPayrollsRequestDrawer)drawer);
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(29);
        builder.AddComponentParameter(30, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    /// <summary>
    /// Supplied to the grid as ToolBarContent. Its sequence numbers belong to this fragment's own
    /// builder, so they restart at 0.
    /// </summary>
    private void RenderToolBar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(0);
        builder.AddComponentParameter(1, "Variant", Variant.Filled);
        builder.AddComponentParameter(2, "Color", Color.Info);
        builder.AddComponentParameter(3, "Size", Size.Small);
        builder.AddComponentParameter(4, "Class", "mr-4");
        builder.AddComponentParameter(5, "StartIcon", Icons.Material.Filled.FilterList);
        builder.AddComponentParameter(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenPayrollsFilter));
        builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Filter Payrolls")));
        builder.CloseComponent();

        builder.OpenComponent<MudSwitch<bool>>(8);
        builder.AddComponentParameter(9, "Label", "Show Amendment Payrolls");
        builder.AddComponentParameter(10, "Color", Color.Info);
        builder.AddComponentParameter(11, "Size", Size.Medium);
        builder.AddComponentParameter(12, "Value", ShowAmendmentPayrolls);
        // Assigning the property runs ToggleShowAmendmentPayrolls, which dispatches instead of
        // storing the value locally.
        builder.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => { ShowAmendmentPayrolls = value; }));
        builder.CloseComponent();

        builder.OpenComponent<MudSpacer>(14);
        builder.CloseComponent();

        builder.OpenComponent<MudTextField<string>>(15);
        builder.AddComponentParameter(16, "Class", "mt-0 mb-6");
        builder.AddComponentParameter(17, "Immediate", true);
        builder.AddComponentParameter(18, "Placeholder", "Search by Name, Email, or Id");
        builder.AddComponentParameter(19, "Adornment", Adornment.Start);
        builder.AddComponentParameter(20, "AdornmentIcon", Icons.Material.Filled.Search);
        builder.AddComponentParameter(21, "IconSize", Size.Medium);
        builder.AddComponentParameter(22, "Clearable", true);
        // Setting null rather than an empty string is fine, because FilterFunc treats both as no
        // filter.
        builder.AddComponentParameter(23, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { _searchString = null; }));
        builder.AddComponentParameter(24, "Value", _searchString);
        builder.AddComponentParameter(25, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { _searchString = value; }));
        builder.CloseComponent();

        builder.OpenComponent<MudTooltip>(26);
        builder.AddComponentParameter(27, "Text", "Refresh the data in the table");
        builder.AddComponentParameter(28, "Placement", Placement.Top);
        builder.AddComponentParameter(29, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudIconButton>(0);
            content.AddComponentParameter(1, "Class", "ml-3");
            content.AddComponentParameter(2, "Icon", Icons.Material.Filled.Refresh);
            content.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Each data column goes through AddColumn inside its own region, so every call can reuse
    /// sequence numbers 0 to 7. Only Payday gets an initial sort direction, newest first. The
    /// trailing action column has no title and cannot be sorted or filtered.
    /// </summary>
    private void RenderColumns(RenderTreeBuilder builder)
    {
        AddColumn(builder, 0, "Payday",
            x => x.Payday,
            context => cell => cell.AddContent(0, context.Item.Payday?.ToString("dddd, MMM dd, yyyy")),
            SortDirection.Descending);

        // Displays start and end but sorts by PeriodEnd alone.
        AddColumn(builder, 1, "Pay Period",
            x => x.PeriodEnd,
            context => cell =>
            {
                cell.AddContent(0, context.Item.PeriodStart?.ToString("MMM dd, yyyy"));
                cell.AddContent(1, " → ");
                cell.AddContent(2, context.Item.PeriodEnd?.ToString("MMM dd, yyyy"));
            });

        AddColumn(builder, 2, "Deadline",
            x => x.ApprovalDeadline,
            context => cell => cell.AddContent(0, context.Item.ApprovalDeadline?.ToString("dddd, MMM dd, yyyy")));

        // A payroll whose Totals is null sorts as 0m, yet its cell is blank, because the
        // null-conditional yields null content rather than a formatted zero.
        AddColumn(builder, 3, "Total Liabilities",
            x => x.Totals?.Liability ?? 0m,
            context => cell => cell.AddContent(0, context.Item.Totals?.Liability.ToString("C")));

        AddColumn(builder, 4, "Processing Period",
            x => x.ProcessingPeriod,
            context => cell => cell.AddContent(0, context.Item.ProcessingPeriod.Description()));

        AddColumn(builder, 5, "Type",
            x => x.Type,
            context => cell => cell.AddContent(0, context.Item.Type.Description()));

        AddColumn(builder, 6, "Status",
            x => x.Status,
            context => cell => AddChip(cell, PayrollChips.PayrollStatus(context.Item.Status), context.Item.Status.Description()));

        // The chip is Warning-colored with "Voided" when IsVoid is true, otherwise Default-colored
        // with "Not Void".
        AddColumn(builder, 7, "Voided",
            x => x.IsVoid,
            context => cell => AddChip(
                cell,
                context.Item.IsVoid ? Color.Warning : Color.Default,
                context.Item.IsVoid ? "Voided" : "Not Void"));

        builder.OpenComponent<TemplateColumn<CheckPayroll>>(8);
        builder.AddComponentParameter(9, "CellClass", "d-flex align-center justify-end gap-5");
        builder.AddComponentParameter(10, "ShowColumnOptions", (bool?)false);
        builder.AddComponentParameter(11, "ShowFilterIcon", (bool?)false);
        builder.AddComponentParameter(12, "Sortable", (bool?)false);
        // The template returns a fresh fragment per row, built by RenderActions from that row's
        // payroll.
        builder.AddComponentParameter(13, "CellTemplate", (RenderFragment<CellContext<CheckPayroll>>)(context => RenderActions(context.Item)));
        builder.CloseComponent();
    }

    /// <summary>
    /// The copy button appears only when CanCopyToNewPayroll is true. Then exactly one link
    /// follows: Draft payrolls link to the manage route, and every other status links to the review
    /// route. The two branches use different region sequences, 3 and 4, so switching between them
    /// is seen as a different element.
    /// </summary>
    private RenderFragment RenderActions(CheckPayroll payroll) => builder =>
    {
        if (payroll.CanCopyToNewPayroll)
        {
            builder.OpenComponent<MudTooltip>(0);
            builder.AddComponentParameter(1, "Text", "Copy & Edit Payroll");
            builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudFab>(0);
                content.AddComponentParameter(1, "Class", "ml-4");
                content.AddComponentParameter(2, "Color", Color.Info);
                content.AddComponentParameter(3, "StartIcon", Icons.Material.Filled.Autorenew);
                content.AddComponentParameter(4, "Size", Size.Small);
                // The lambda captures this row's payroll, so each button copies its own row.
                content.AddComponentParameter(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CopyPayroll(payroll)));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        if (payroll.Status == CheckPayrollStatus.Draft)
        {
            AddLinkFab(builder, 3, "Manage Payroll", PayrollRoutes.Payroll(payroll.Id, false).Url);
        }
        else
        {
            AddLinkFab(builder, 4, "Review Payroll", PayrollRoutes.PayrollReview(payroll.Id).Url);
        }
    };

    /// <summary>
    /// The pager appears only when the state list is non-empty; when it is null or empty, nothing
    /// is added to the PagerContent fragment.
    /// </summary>
    private void RenderPager(RenderTreeBuilder builder)
    {
        if (PayrollState.Value.CheckPayrolls?.Any() ?? false)
        {
            builder.OpenComponent<MudDataGridPager<CheckPayroll>>(0);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// The region gives the column its own sequence space, so callers pass only a distinct outer
    /// sequence. InitialDirection is added only when supplied, so other columns keep the grid's
    /// default. sortBy returns object, so value keys such as decimals and enums are boxed before
    /// the grid compares them.
    /// </summary>
    private static void AddColumn(
        RenderTreeBuilder builder,
        int sequence,
        string title,
        Func<CheckPayroll, object> sortBy,
        RenderFragment<CellContext<CheckPayroll>> cellTemplate,
        SortDirection? initialDirection = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<TemplateColumn<CheckPayroll>>(0);
        builder.AddComponentParameter(1, "Title", title);
        builder.AddComponentParameter(2, "Sortable", (bool?)true);
        builder.AddComponentParameter(3, "ShowColumnOptions", (bool?)false);
        builder.AddComponentParameter(4, "ShowFilterIcon", (bool?)false);
        builder.AddComponentParameter(5, "SortBy", sortBy);
        if (initialDirection.HasValue)
            builder.AddComponentParameter(6, "InitialDirection", initialDirection.Value);
        builder.AddComponentParameter(7, "CellTemplate", cellTemplate);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Renders a small, label-style chip whose text is the given string. Each cell template calls
    /// it once, so the fixed sequence 0 cannot collide.
    /// </summary>
    private static void AddChip(RenderTreeBuilder builder, Color color, string text)
    {
        builder.OpenComponent<MudChip<string>>(0);
        builder.AddComponentParameter(1, "Color", color);
        builder.AddComponentParameter(2, "Size", Size.Small);
        builder.AddComponentParameter(3, "Label", true);
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Navigates through the button's Href instead of a click callback. Wrapping the tooltip in a
    /// region lets two calls in the same fragment reuse the inner sequence numbers.
    /// </summary>
    private static void AddLinkFab(RenderTreeBuilder builder, int sequence, string tooltip, string link)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTooltip>(0);
        builder.AddComponentParameter(1, "Text", tooltip);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudFab>(0);
            content.AddComponentParameter(1, "Class", "ml-4");
            content.AddComponentParameter(2, "Color", Color.Info);
            content.AddComponentParameter(3, "StartIcon", Icons.Material.Filled.Search);
            content.AddComponentParameter(4, "Size", Size.Small);
            content.AddComponentParameter(5, "Href", link);
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
