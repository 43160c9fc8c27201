/*
 * Shows the department list from the Fluxor department state in a MudBlazor data grid. The grid
 * has a name search, a refresh button, and columns for name, status chip, workplace address and a
 * view action. When the state holds no list yet, the component loads one through the department
 * queries when parameters are set. The toolbar refresh button and the empty-state fetch button use
 * the same load path. The add and view drawers are rendered once below the grid and reached
 * through captured references. The empty-state message tells a list that was never loaded (null)
 * apart from one that loaded with no entries.
 */
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Department;
using PRIVETEC.Shared.RazorLib.Department.Components;
using PRIVETEC.Shared.RazorLib.Department.Drawers;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Department;
using PRIVETEC.Shared.Client.Store.Store.Payroll.DepartmentCase;
using PRIVETEC.Shared.Search;

namespace PRIVETEC.Shared.RazorLib.Department.DataGrids;

public class DepartmentDataGrid : FluxorComponent
{
    [Inject] private DepartmentQueries DepartmentQueries { get; set; } = default!;
    [Inject] private IState<DepartmentState> DepartmentState { get; set; } = default!;
    /// <summary>
    /// Falls back to a new empty list when the state has none, so the grid never receives null
    /// items. Elsewhere the raw state is checked for null instead, to tell 'not loaded' apart from
    /// 'empty'.
    /// </summary>
    private List<DepartmentDto> Departments => DepartmentState.Value.Departments ?? new List<DepartmentDto>();
    /// <summary>
    /// Drives the grid's loading bar, disables the refresh icon button while a fetch runs, and
    /// hides the empty-state block during loading.
    /// </summary>
    public bool LoadingData { get; set; } = false;

    /// <summary>
    /// Both drawer fields are assigned by the reference captures at the end of BuildRenderTree, so
    /// they hold instances only after the first render. The buttons that call them also appear only
    /// after that render.
    /// </summary>
    private ViewDepartmentDrawer _viewDepartmentDrawer = default!;
    private AddDepartmentDrawer _addDepartmentDrawer = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDataGrid<DepartmentDto>>(0);
        builder.AddComponentParameter(1, "Items", (IEnumerable<DepartmentDto>)Departments);
        builder.AddComponentParameter(2, "Filterable", false);
        builder.AddComponentParameter(3, "Groupable", false);
        builder.AddComponentParameter(4, "SortMode", SortMode.None);
        // The grid calls this delegate for each row. Because it reads _searchString at call time,
        // each re-render after a keystroke filters with the latest text.
        builder.AddComponentParameter(5, "QuickFilter", DataGridFilter);
        builder.AddComponentParameter(6, "Loading", LoadingData);
        builder.AddComponentParameter(7, "LoadingProgressColor", Color.Info);
        builder.AddComponentParameter(8, "Elevation", 0);
        builder.AddAttribute(9, "ToolBarContent", new RenderFragment(toolbar =>
        {
            toolbar.OpenElement(10, "div");
            toolbar.AddAttribute(11, "class", "d-flex align-center w-100 gap-4");

            toolbar.OpenComponent<MudButton>(12);
            toolbar.AddComponentParameter(13, "Class", "px-3");
            toolbar.AddComponentParameter(14, "Variant", Variant.Filled);
            toolbar.AddComponentParameter(15, "Color", Color.Primary);
            toolbar.AddComponentParameter(16, "Size", Size.Small);
            toolbar.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenAddDepartmentDrawer));
            toolbar.AddAttribute(18, "ChildContent", new RenderFragment(content => content.AddContent(19, "Add Department")));
            toolbar.CloseComponent();

            toolbar.OpenComponent<MudSpacer>(21);
            toolbar.CloseComponent();

            toolbar.OpenComponent<MudTextField<string>>(23);
            toolbar.AddComponentParameter(24, "Class", "mt-n5");
            toolbar.AddComponentParameter(25, "Placeholder", "Search by Department Name");
            toolbar.AddComponentParameter(26, "Immediate", true);
            toolbar.AddComponentParameter(27, "Adornment", Adornment.Start);
            toolbar.AddComponentParameter(28, "AdornmentIcon", Icons.Material.Filled.Search);
            toolbar.AddComponentParameter(29, "IconSize", Size.Medium);
            toolbar.AddComponentParameter(30, "AdornmentColor", Color.Info);
            toolbar.AddComponentParameter(31, "Clearable", true);
            toolbar.AddComponentParameter(32, "Variant", Variant.Text);
            toolbar.AddComponentParameter(33, "Margin", Margin.Dense);
            toolbar.AddComponentParameter(34, "Value", _searchString);
            // With Immediate set, ValueChanged fires on every keystroke. The event callback stores
            // the text and re-renders this component, which re-applies the quick filter.
            toolbar.AddComponentParameter(35, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _searchString = value));
            toolbar.CloseComponent();

            toolbar.OpenComponent<MudTooltip>(37);
            toolbar.AddComponentParameter(38, "Text", "Refresh data in the table");
            toolbar.AddAttribute(39, "ChildContent", new RenderFragment(content =>
            {
                content.OpenComponent<MudIconButton>(40);
                content.AddComponentParameter(41, "Icon", Icons.Material.Filled.Refresh);
                content.AddComponentParameter(42, "Color", Color.Info);
                content.AddComponentParameter(43, "Size", Size.Medium);
                content.AddComponentParameter(44, "Variant", Variant.Text);
                content.AddComponentParameter(45, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
                // Disabled while LoadingData is true, so this button cannot start a second fetch
                // while one is pending.
                content.AddComponentParameter(46, "Disabled", LoadingData);
                content.CloseComponent();
            }));
            toolbar.CloseComponent();

            toolbar.CloseElement();
        }));
        builder.AddAttribute(47, "Columns", new RenderFragment(columns =>
        {
            columns.OpenComponent<TemplateColumn<DepartmentDto>>(48);
            columns.AddComponentParameter(49, "Title", "Department Name");
            // CellTemplate maps each row's context to the fragment for its cell, and context.Item
            // is that row's department.
            columns.AddAttribute(50, "CellTemplate", new RenderFragment<CellContext<DepartmentDto>>(context => cell =>
            {
                cell.AddContent(51, context.Item.Name);
            }));
            columns.CloseComponent();

            columns.OpenComponent<TemplateColumn<DepartmentDto>>(53);
            columns.AddComponentParameter(54, "Title", "Status");
            columns.AddAttribute(55, "CellTemplate", new RenderFragment<CellContext<DepartmentDto>>(context => cell =>
            {
                cell.OpenComponent<DepartmentActiveChip>(56);
                // Each status cell gets its own chip bound to the row's department, so the
                // confirm-and-toggle flow runs per row inside the chip.
                cell.AddComponentParameter(57, "Department", context.Item);
                cell.CloseComponent();
            }));
            columns.CloseComponent();

            columns.OpenComponent<TemplateColumn<DepartmentDto>>(59);
            columns.AddComponentParameter(60, "Title", "Workplace");
            columns.AddAttribute(61, "CellTemplate", new RenderFragment<CellContext<DepartmentDto>>(context => cell =>
            {
                // A department without a workplace shows N/A. One with a workplace but no address
                // renders two empty divs, because the null-conditional chain yields null content.
                if (context.Item.Workplace is not null)
                {
                    cell.OpenElement(62, "div");
                    cell.AddContent(63, context.Item.Workplace?.Address?.AddressLine1);
                    cell.CloseElement();
                    cell.OpenElement(65, "div");
                    cell.AddContent(66, context.Item.Workplace?.Address?.AddressLine2);
                    cell.CloseElement();
                }
                else
                {
                    cell.AddMarkupContent(67, "<div>N/A</div>");
                }
            }));
            columns.CloseComponent();

            columns.OpenComponent<TemplateColumn<DepartmentDto>>(69);
            columns.AddComponentParameter(70, "CellClass", "d-flex align-center justify-end gap-3");
            columns.AddAttribute(71, "CellTemplate", new RenderFragment<CellContext<DepartmentDto>>(context => cell =>
            {
                cell.OpenComponent<MudFab>(72);
                cell.AddComponentParameter(73, "StartIcon", Icons.Material.Filled.Search);
                cell.AddComponentParameter(74, "Color", Color.Info);
                cell.AddComponentParameter(75, "Size", Size.Small);
                // The lambda captures context.Item for this row, so each view button opens the
                // drawer for its own department.
                cell.AddComponentParameter(76, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenViewDepartmentDrawer(context.Item)));
                cell.CloseComponent();
            }));
            columns.CloseComponent();
        }));
        builder.AddAttribute(77, "PagerContent", new RenderFragment(pager =>
        {
            // The pager is rendered only when at least one department exists, so a null or empty
            // list shows no pager.
            if (DepartmentState.Value.Departments?.Any() ?? false)
            {
                pager.OpenComponent<MudDataGridPager<DepartmentDto>>(78);
                pager.CloseComponent();
            }
        }));
        builder.CloseComponent();

        // The empty-state block appears only when the list is null or empty and no fetch is
        // running. A null list shows 'Departments Not Loaded' with a fetch button. An empty list
        // shows 'No Departments Found'.
        if (!(DepartmentState.Value.Departments?.Any() ?? false) && !LoadingData)
        {
            builder.OpenElement(79, "div");
            builder.AddAttribute(80, "class", "d-flex flex-column py-6");
            if (DepartmentState.Value.Departments is not null)
            {
                builder.OpenComponent<MudText>(81);
                builder.AddComponentParameter(82, "Class", "mx-auto");
                builder.AddComponentParameter(83, "Typo", Typo.h6);
                builder.AddAttribute(84, "ChildContent", new RenderFragment(content => content.AddContent(85, "No Departments Found")));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<MudText>(86);
                builder.AddComponentParameter(87, "Class", "mb-3 mx-auto");
                builder.AddComponentParameter(88, "Typo", Typo.h6);
                builder.AddAttribute(89, "ChildContent", new RenderFragment(content => content.AddContent(90, "Departments Not Loaded")));
                builder.CloseComponent();

                builder.OpenComponent<MudButton>(91);
                builder.AddComponentParameter(92, "Class", "mx-auto");
                builder.AddComponentParameter(93, "Color", Color.Primary);
                builder.AddComponentParameter(94, "Variant", Variant.Outlined);
                builder.AddComponentParameter(95, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
                builder.AddAttribute(96, "ChildContent", new RenderFragment(content => content.AddContent(97, "Fetch Departments")));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        builder.OpenComponent<ViewDepartmentDrawer>(98);
        // Stores the rendered drawer instance so the toolbar and row buttons can call OpenDrawer
        // on it directly.
        builder.AddComponentReferenceCapture(99, component => _viewDepartmentDrawer = (ViewDepartmentDrawer)component);
        builder.CloseComponent();

        builder.OpenComponent<AddDepartmentDrawer>(101);
        builder.AddComponentReferenceCapture(102, component => _addDepartmentDrawer = (AddDepartmentDrawer)component);
        builder.CloseComponent();
    }

    /// <summary>
    /// Runs on the first parameter set and on every later one. Once the state holds a list, even an
    /// empty one, later calls skip the fetch.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        // Fetch data only if it's not already loaded
        if (DepartmentState.Value.Departments is null)
            await RefreshData();
        await base.OnParametersSetAsync();
    }
    /// <summary>
    /// Raises LoadingData around the query. When a button starts it, Blazor re-renders once the
    /// awaited query yields and again after it completes, so the grid shows its loading bar in
    /// between. The rows themselves are read from DepartmentState, not from this call.
    /// </summary>
    private async Task RefreshData()
    {
        LoadingData = true;
        await DepartmentQueries.GetAll(false, true);
        LoadingData = false;
    }
    private async Task OpenAddDepartmentDrawer()
    {
        await _addDepartmentDrawer.OpenDrawer();
    }
    private async Task OpenViewDepartmentDrawer(DepartmentDto department)
    {
        await _viewDepartmentDrawer.OpenDrawer(department);
    }

    //Used for search in the Mud DataGrid (Quickfilter)
    private string _searchString = string.Empty;
    /// <summary>
    /// Matching is handed to DepartmentSearch.MatchesFilter with the current search text, which
    /// starts empty and is set by the search box.
    /// </summary>
    private Func<DepartmentDto, bool> DataGridFilter =>
        department => DepartmentSearch.MatchesFilter(department, _searchString);
}
