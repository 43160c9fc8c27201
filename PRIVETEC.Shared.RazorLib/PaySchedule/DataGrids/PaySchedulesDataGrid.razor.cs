/*
 * Shows the pay schedules held in the Fluxor store in a searchable, sortable MudBlazor grid, with
 * an add drawer and a view drawer for each row. On first initialization, if the store has no list
 * yet, it asks the query service to fetch all schedules into state. Because the component derives
 * from FluxorComponent, that state change rerenders the grid. The toolbar's search text drives
 * FilterFunc as the grid's quick filter. The drawer instances are captured by reference during
 * rendering so the Add and View handlers can open them.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.PaySchedule;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.PaySchedule;
using PRIVETEC.Shared.RazorLib.PaySchedule.Components;
using PRIVETEC.Shared.RazorLib.PaySchedule.Drawers;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.PaySchedule.DataGrids;

public class PaySchedulesDataGrid : FluxorComponent
{
    [Inject]
    public IState<PayScheduleState> PayScheduleState { get; set; } = null!;
    [Inject]
    public PayScheduleQueries PayScheduleQueries { get; set; } = null!;

    /// <summary>
    /// Assigned by the reference capture in BuildRenderTree, so it is usable only after the first
    /// render.
    /// </summary>
    private AddPayScheduleDrawer _addPaySchedulePayScheduleDrawer = null!;
    private ViewPayScheduleDrawer _viewPaySchedulePayScheduleDrawer = null!;

    private string _searchString = "";
    /// <summary>
    /// True while RefreshData awaits the query; it drives the grid's loading indicator and
    /// suppresses the empty-state block below the grid.
    /// </summary>
    private bool LoadingData { get; set; }

    /// <summary>
    /// Null in state means not yet loaded; substituting an empty list keeps the grid's Items
    /// non-null, while the empty-state check below still reads state directly to tell the two cases
    /// apart.
    /// </summary>
    private List<PayScheduleDto> PaySchedules =>
        PayScheduleState.Value.PaySchedules ?? new List<PayScheduleDto>();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDataGrid<PayScheduleDto>>(0);
        builder.AddComponentParameter(1, "Items", (IEnumerable<PayScheduleDto>)PaySchedules);
        builder.AddComponentParameter(2, "Bordered", false);
        builder.AddComponentParameter(3, "Outlined", false);
        builder.AddComponentParameter(4, "Elevation", 0);
        builder.AddComponentParameter(5, "Hover", true);
        builder.AddComponentParameter(6, "Loading", LoadingData);
        // The grid calls FilterFunc for each row, reading the current _searchString on every call.
        builder.AddComponentParameter(7, "QuickFilter", new Func<PayScheduleDto, bool>(FilterFunc));
        builder.AddComponentParameter(8, "ToolBarContent", (RenderFragment)BuildToolBar);
        builder.AddComponentParameter(9, "Columns", (RenderFragment)BuildColumns);
        builder.AddComponentParameter(10, "PagerContent", (RenderFragment)BuildPager);
        builder.CloseComponent();

        var paySchedules = PayScheduleState.Value.PaySchedules;
        // Shown only when there are no rows and no fetch is running. A non-null empty list gets a
        // "No PaySchedules Found" message. A null, never-loaded list gets a message plus a button
        // that calls RefreshData.
        if ((paySchedules == null || !paySchedules.Any()) && !LoadingData)
        {
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "d-flex flex-column py-6");
            if (PayScheduleState.Value.PaySchedules != null)
            {
                builder.OpenComponent<MudText>(13);
                builder.AddComponentParameter(14, "Class", "mx-auto");
                builder.AddComponentParameter(15, "Typo", Typo.h6);
                builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(content => content.AddContent(0, "No PaySchedules Found")));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<MudText>(17);
                builder.AddComponentParameter(18, "Class", "mb-3 mx-auto");
                builder.AddComponentParameter(19, "Typo", Typo.h6);
                builder.AddComponentParameter(20, "ChildContent", (RenderFragment)(content => content.AddContent(0, "PaySchedules Not Loaded")));
                builder.CloseComponent();

                builder.OpenComponent<MudButton>(21);
                builder.AddComponentParameter(22, "Class", "mx-auto");
                builder.AddComponentParameter(23, "Color", Color.Primary);
                builder.AddComponentParameter(24, "Variant", Variant.Outlined);
                builder.AddComponentParameter(25, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
                builder.AddComponentParameter(26, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Fetch PaySchedules")));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        // The drawers are rendered outside the grid and the empty-state block, so their references
        // exist whether or not any rows are present.
        builder.OpenComponent<AddPayScheduleDrawer>(27);
        builder.AddComponentReferenceCapture(28, reference => _addPaySchedulePayScheduleDrawer = (AddPayScheduleDrawer)reference);
        builder.CloseComponent();

        builder.OpenComponent<ViewPayScheduleDrawer>(29);
        builder.AddComponentReferenceCapture(30, reference => _viewPaySchedulePayScheduleDrawer = (ViewPayScheduleDrawer)reference);
        builder.CloseComponent();
    }

    /// <summary>
    /// Left to right: the add button, a spacer that pushes the rest to the right, the search field
    /// and a refresh icon button.
    /// </summary>
    private void BuildToolBar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(0);
        builder.AddComponentParameter(1, "Variant", Variant.Filled);
        builder.AddComponentParameter(2, "Color", Color.Primary);
        builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Add));
        builder.AddComponentParameter(4, "Size", Size.Small);
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Add Pay Schedule")));
        builder.CloseComponent();

        builder.OpenComponent<MudSpacer>(6);
        builder.CloseComponent();

        builder.OpenComponent<MudTextField<string>>(7);
        builder.AddComponentParameter(8, "Class", "mt-0 mb-6");
        // Immediate updates the bound value on each keystroke, so the grid filters while the user
        // types.
        builder.AddComponentParameter(9, "Immediate", true);
        builder.AddComponentParameter(10, "Placeholder", "Search by Name or Frequency");
        builder.AddComponentParameter(11, "Adornment", Adornment.Start);
        builder.AddComponentParameter(12, "AdornmentIcon", Icons.Material.Filled.Search);
        builder.AddComponentParameter(13, "IconSize", Size.Medium);
        builder.AddComponentParameter(14, "Clearable", true);
        // Clearing sets the search to null, which FilterFunc treats like empty text, so all rows
        // show again.
        builder.AddComponentParameter(15, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _searchString = null!));
        builder.AddComponentParameter(16, "Value", _searchString);
        builder.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _searchString = value));
        builder.CloseComponent();

        builder.OpenComponent<MudTooltip>(18);
        builder.AddComponentParameter(19, "Text", "Refresh the data in the table");
        builder.AddComponentParameter(20, "Placement", Placement.Left);
        builder.AddComponentParameter(21, "ChildContent", (RenderFragment)(content =>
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
    /// The four data columns go through AddColumn; the trailing action column is built inline
    /// because it has no title and is not sortable.
    /// </summary>
    private void BuildColumns(RenderTreeBuilder builder)
    {
        AddColumn(builder, 0, "Name",
            context => cell => cell.AddContent(0, context.Item.Name));

        AddColumn(builder, 1, "Frequency",
            context => cell => cell.AddContent(0, context.Item.Frequency.Description()));

        AddColumn(builder, 2, "Active Status",
            context => cell =>
            {
                cell.OpenComponent<PayScheduleActiveChip>(0);
                cell.AddComponentParameter(1, "PaySchedule", context.Item);
                cell.CloseComponent();
            });

        AddColumn(builder, 3, "First Payday",
            context => cell => cell.AddContent(0, context.Item.FirstPayday.ToString("dddd, MMM dd, yyyy")));

        builder.OpenComponent<TemplateColumn<PayScheduleDto>>(4);
        builder.AddComponentParameter(5, "CellClass", "d-flex align-center justify-end gap-5");
        builder.AddComponentParameter(6, "ShowColumnOptions", (bool?)false);
        builder.AddComponentParameter(7, "ShowFilterIcon", (bool?)false);
        builder.AddComponentParameter(8, "Sortable", (bool?)false);
        builder.AddComponentParameter(9, "CellTemplate", (RenderFragment<CellContext<PayScheduleDto>>)(context => cell =>
        {
            cell.OpenComponent<MudTooltip>(0);
            cell.AddComponentParameter(1, "Text", "View Details");
            cell.AddComponentParameter(2, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudFab>(0);
                content.AddComponentParameter(1, "Class", "ml-auto");
                content.AddComponentParameter(2, "StartIcon", Icons.Material.Filled.Search);
                content.AddComponentParameter(3, "Size", Size.Small);
                content.AddComponentParameter(4, "Color", Color.Success);
                // The lambda captures this row's item, so the view drawer opens for the clicked
                // schedule.
                content.AddComponentParameter(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => View(context.Item)));
                content.CloseComponent();
            }));
            cell.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Each column is wrapped in its own region, which gives its inner sequence numbers 0–5 a
    /// separate scope. That lets every column reuse those numbers, while the caller's sequence
    /// number keeps each region distinct when diffing.
    /// </summary>
    private static void AddColumn(RenderTreeBuilder builder, int sequence, string title,
        RenderFragment<CellContext<PayScheduleDto>> cellTemplate)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<TemplateColumn<PayScheduleDto>>(0);
        builder.AddComponentParameter(1, "Title", title);
        builder.AddComponentParameter(2, "Sortable", (bool?)true);
        builder.AddComponentParameter(3, "ShowColumnOptions", (bool?)false);
        builder.AddComponentParameter(4, "ShowFilterIcon", (bool?)false);
        builder.AddComponentParameter(5, "CellTemplate", cellTemplate);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void BuildPager(RenderTreeBuilder builder)
    {
        // The pager is left out when the list is null or empty.
        if (PayScheduleState.Value.PaySchedules?.Any() == true)
        {
            builder.OpenComponent<MudDataGridPager<PayScheduleDto>>(0);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Fetches only when state holds no list, so returning to the page reuses schedules that were
    /// already loaded instead of querying again.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        if (PayScheduleState.Value.PaySchedules == null)
        {
            await RefreshData();
        }

        await base.OnInitializedAsync();
    }

    /// <summary>
    /// Used by the initial load, the toolbar refresh icon and the empty-state fetch button.
    /// </summary>
    private async Task RefreshData()
    {
        // Set before the await so that any render while the query is pending, such as Blazor's
        // render when an async handler first yields, shows the loading state.
        LoadingData = true;

        // The grid updates through the store subscription once the query puts the result in state.
        await PayScheduleQueries.GetAll(showSuccess: false, updateState: true);

        LoadingData = false;
    }

    private void Add()
    {
        _addPaySchedulePayScheduleDrawer.OpenDrawer();
    }

    private void View(PayScheduleDto paySchedule)
    {
        _viewPaySchedulePayScheduleDrawer.OpenDrawer(paySchedule);
    }

    /// <summary>
    /// A row passes when the search is null, empty or whitespace, or when the name or frequency
    /// description starts with the search text, ignoring case. For example, "we" matches a name
    /// beginning "Weekly" but not a name that only contains "we" further in.
    /// </summary>
    private bool FilterFunc(PayScheduleDto paySchedule)
    {
        if (string.IsNullOrWhiteSpace(_searchString))
            return true;
        if (paySchedule.Name.StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        if (paySchedule.Frequency.Description().StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        return false;
    }
}
