/*
 * Shows one employee's workplaces in a MudBlazor data grid, built by hand in the render tree. The
 * grid has a search box, a refresh button, status and primary chips on each row, and a button that
 * opens a workplace drawer. Rows come from Employee.Workplaces. If that list is null at
 * initialisation, RefreshData calls EmployeeQueries.Get for the employee, and LoadingData drives
 * the grid's loading indicator while the call runs. The search text in _searchString is read by
 * FilterFunc, which the grid uses as its quick filter. The drawer reference is captured during
 * rendering, so View depends on a completed render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PRIVETEC.Shared.RazorLib.Workplace.Components;
using PRIVETEC.Shared.RazorLib.Workplace.Drawers;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;

namespace PRIVETEC.Shared.RazorLib.Employee.DataGrids;

public class EmployeeWorkplacesDataGrid : ComponentBase
{
    /// <summary>
    /// Query service, called only from RefreshData.
    /// </summary>
    [Inject]
    public EmployeeQueries EmployeeQueries { get; set; } = null!;
    
    /// <summary>
    /// A null Workplaces list on this employee means "not loaded", while an empty list means
    /// "loaded, none found"; the render code treats these two cases differently.
    /// </summary>
    [Parameter, EditorRequired]
    public EmployeeDto Employee { get; set; } = null!;
   
    /// <summary>
    /// True only while RefreshData awaits the query. It is passed to the grid's Loading parameter
    /// and also hides the empty-state block.
    /// </summary>
    private bool LoadingData { get; set; }
    /// <summary>
    /// A null list becomes a new empty list on each read, so the grid's Items is never null.
    /// Nothing is written back, so Employee.Workplaces stays null and the render can still show
    /// "Not Loaded".
    /// </summary>
    private List<WorkplaceDto> Workplaces => Employee.Workplaces ?? new List<WorkplaceDto>();
    /// <summary>
    /// Assigned by the reference capture in BuildRenderTree, so it is null until the first render
    /// has run.
    /// </summary>
    private ViewWorkplaceDrawer _viewEmployeeWorkplaceDrawer = null!;
    /// <summary>
    /// The clear button sets this to null rather than empty. FilterFunc uses IsNullOrWhiteSpace, so
    /// null, "" and "  " all show every row.
    /// </summary>
    private string _searchString = "";

    protected override async Task OnInitializedAsync()
    {
        // Fetches only when the list is null; an empty list counts as already loaded and triggers
        // no query.
        if (Employee.Workplaces is null)
            await RefreshData();

        await base.OnInitializedAsync();
    }
    
    /// <summary>
    /// Sets the loading flag around the awaited query. When it runs from a click, the EventCallback
    /// re-renders afterwards, so the grid reads Employee.Workplaces again and drops the spinner.
    /// </summary>
    private async Task RefreshData()
    {
        LoadingData = true;

        // The return value is not used here; the grid picks up data only through
        // Employee.Workplaces on the next render.
        await EmployeeQueries.Get(
            Employee.PublicId,
            showSuccess: false,
            updateState: true);

        LoadingData = false;
    }
    
    /// <summary>
    /// Hands the clicked row to the drawer captured during the first render.
    /// </summary>
    private void View(WorkplaceDto workplace)
    {
        _viewEmployeeWorkplaceDrawer.OpenDrawer(workplace);
    }
    
    /// <summary>
    /// A row matches when the search is blank, when its Name contains the text ignoring case, or
    /// when its PublicId text starts with the text. For example, "lab" matches the name "Main Lab"
    /// by containment, but it matches an id only if the id text begins with "lab", not if "lab"
    /// appears later in it.
    /// </summary>
    private bool FilterFunc(WorkplaceDto workplace)
    {
        if (string.IsNullOrWhiteSpace(_searchString))
            return true;
        
        if (workplace.Name.Contains(_searchString, System.StringComparison.OrdinalIgnoreCase))
            return true;
        
        // PublicId may be null. The ?. chain then yields null, and "is true" turns that null into
        // false, so the row falls through to the final false.
        if (workplace.PublicId?
            .ToString()
            .StartsWith(_searchString, System.StringComparison.OrdinalIgnoreCase) is true)
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Decides both the colour and the label of the Primary column chip.
    /// </summary>
    private bool IsPrimary(WorkplaceDto workplace) =>
        workplace.PublicId == Employee.PrimaryWorkplacePId;

    /// <summary>
    /// Builds the grid, an optional empty-state block below it, and the drawer. Each call site
    /// keeps a fixed sequence number so the renderer can match frames between renders. The helper
    /// fragments are built on their own builders, using numbers from the same range.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDataGrid<WorkplaceDto>>(0);
        builder.AddComponentParameter(1, "Items", (IEnumerable<WorkplaceDto>)Workplaces);
        builder.AddComponentParameter(2, "Bordered", false);
        builder.AddComponentParameter(3, "Outlined", false);
        builder.AddComponentParameter(4, "Elevation", 0);
        builder.AddComponentParameter(5, "Hover", true);
        builder.AddComponentParameter(6, "Loading", LoadingData);
        // The method group is wrapped in a Func so the grid calls FilterFunc for each row, reading
        // the current _searchString.
        builder.AddComponentParameter(7, "QuickFilter", new Func<WorkplaceDto, bool>(FilterFunc));
        builder.AddComponentParameter(8, "ToolBarContent", (RenderFragment)RenderToolBar);
        builder.AddComponentParameter(31, "Columns", (RenderFragment)RenderColumns);
        builder.AddComponentParameter(89, "PagerContent", (RenderFragment)RenderPager);
        builder.CloseComponent();

        // Shown only when there are no rows and no load is in progress. An empty list gets "No
        // Workplaces Found"; a null list gets "Workplaces Not Loaded" plus a fetch button.
        var hasNoWorkplaces = Employee.Workplaces is null || !Employee.Workplaces.Any();
        if (hasNoWorkplaces && !LoadingData)
        {
            builder.OpenElement(91, "div");
            builder.AddAttribute(92, "class", "d-flex flex-column py-6");

            if (Employee.Workplaces is not null)
            {
                builder.OpenComponent<MudText>(93);
                builder.AddComponentParameter(94, "Class", "mx-auto");
                builder.AddComponentParameter(95, "Typo", Typo.h6);
                builder.AddComponentParameter(96, "ChildContent",
                    (RenderFragment)(text => text.AddContent(97, "No Workplaces Found")));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<MudText>(98);
                builder.AddComponentParameter(99, "Class", "mb-3 mx-auto");
                builder.AddComponentParameter(100, "Typo", Typo.h6);
                builder.AddComponentParameter(101, "ChildContent",
                    (RenderFragment)(text => text.AddContent(102, "Workplaces Not Loaded")));
                builder.CloseComponent();

                builder.OpenComponent<MudButton>(103);
                builder.AddComponentParameter(104, "Class", "mx-auto");
                builder.AddComponentParameter(105, "Color", Color.Primary);
                builder.AddComponentParameter(106, "Variant", Variant.Outlined);
                // The callback uses this component as receiver, so this component re-renders once
                // RefreshData finishes and the new data and loading state appear.
                builder.AddComponentParameter(107, "OnClick",
                    EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
                builder.AddComponentParameter(108, "ChildContent",
                    (RenderFragment)(text => text.AddContent(109, "Fetch Workplaces")));
                builder.CloseComponent();
            }

            builder.CloseElement();
        }

        // Rendered on every pass, outside the grid, with PreventEdit set to true. The capture
        // below fills _viewEmployeeWorkplaceDrawer, which View depends on.
        builder.OpenComponent<ViewWorkplaceDrawer>(110);
        builder.AddComponentParameter(111, "PreventEdit", true);
        builder.AddComponentReferenceCapture(112,
            component => _viewEmployeeWorkplaceDrawer = (ViewWorkplaceDrawer)component);
        builder.CloseComponent();
    }

    /// <summary>
    /// The toolbar holds a spacer, the search field and a refresh button inside a tooltip.
    /// </summary>
    private void RenderToolBar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudSpacer>(9);
        builder.CloseComponent();

        builder.OpenComponent<MudTextField<string>>(11);
        builder.AddComponentParameter(12, "Class", "mt-0 mb-6");
        // Immediate pushes each keystroke through ValueChanged, so the quick filter runs while the
        // user types instead of on blur.
        builder.AddComponentParameter(13, "Immediate", true);
        builder.AddComponentParameter(14, "Placeholder", "Search by Workplace Id or Description");
        builder.AddComponentParameter(15, "Adornment", Adornment.Start);
        builder.AddComponentParameter(16, "AdornmentIcon", Icons.Material.Filled.Search);
        builder.AddComponentParameter(17, "IconSize", Size.Medium);
        builder.AddComponentParameter(18, "Clearable", true);
        builder.AddComponentParameter(19, "OnClearButtonClick",
            EventCallback.Factory.Create<MouseEventArgs>(this, () => { _searchString = null!; }));
        builder.AddComponentParameter(20, "Value", _searchString);
        // Stores the new text. The EventCallback then re-renders this component, and the grid
        // filters again with FilterFunc.
        builder.AddComponentParameter(21, "ValueChanged",
            EventCallback.Factory.Create<string>(this, (string value) => { _searchString = value; }));
        builder.CloseComponent();

        builder.OpenComponent<MudTooltip>(23);
        builder.AddComponentParameter(24, "Text", "Refresh the data in the table");
        builder.AddComponentParameter(25, "Placement", Placement.Left);
        builder.AddComponentParameter(26, "ChildContent", (RenderFragment)(tooltip =>
        {
            tooltip.OpenComponent<MudIconButton>(27);
            tooltip.AddComponentParameter(28, "Class", "ml-3");
            tooltip.AddComponentParameter(29, "Icon", Icons.Material.Filled.Refresh);
            tooltip.AddComponentParameter(30, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
            tooltip.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Defines five template columns: Name, Address, Status, Primary and an untitled actions
    /// column. Sorting, column options and filter icons are turned off on every one of them.
    /// </summary>
    private void RenderColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TemplateColumn<WorkplaceDto>>(32);
        builder.AddComponentParameter(33, "Title", "Name");
        builder.AddComponentParameter(34, "Sortable", (bool?)false);
        builder.AddComponentParameter(35, "ShowColumnOptions", (bool?)false);
        builder.AddComponentParameter(36, "ShowFilterIcon", (bool?)false);
        builder.AddComponentParameter(37, "CellTemplate",
            (RenderFragment<CellContext<WorkplaceDto>>)(context => cell =>
                cell.AddContent(38, context.Item.Name)));
        builder.CloseComponent();

        builder.OpenComponent<TemplateColumn<WorkplaceDto>>(40);
        builder.AddComponentParameter(41, "Title", "Address");
        builder.AddComponentParameter(42, "Sortable", (bool?)false);
        builder.AddComponentParameter(43, "ShowColumnOptions", (bool?)false);
        builder.AddComponentParameter(44, "ShowFilterIcon", (bool?)false);
        builder.AddComponentParameter(45, "CellTemplate",
            (RenderFragment<CellContext<WorkplaceDto>>)(context => cell =>
            {
                // Address lines go into separate divs so they stack vertically inside the cell.
                cell.OpenElement(46, "div");
                cell.AddContent(47, context.Item.Address.AddressLine1);
                cell.CloseElement();
                cell.OpenElement(49, "div");
                cell.AddContent(50, context.Item.Address.AddressLine2);
                cell.CloseElement();
            }));
        builder.CloseComponent();

        builder.OpenComponent<TemplateColumn<WorkplaceDto>>(52);
        builder.AddComponentParameter(53, "Title", "Status");
        builder.AddComponentParameter(54, "Sortable", (bool?)false);
        builder.AddComponentParameter(55, "ShowColumnOptions", (bool?)false);
        builder.AddComponentParameter(56, "ShowFilterIcon", (bool?)false);
        builder.AddComponentParameter(57, "CellTemplate",
            (RenderFragment<CellContext<WorkplaceDto>>)(context => cell =>
            {
                // The active/inactive display is left to WorkplaceActiveChip, which receives the
                // whole row.
                cell.OpenComponent<WorkplaceActiveChip>(58);
                cell.AddComponentParameter(59, "Workplace", context.Item);
                cell.CloseComponent();
            }));
        builder.CloseComponent();

        builder.OpenComponent<TemplateColumn<WorkplaceDto>>(61);
        builder.AddComponentParameter(62, "Title", "Primary");
        builder.AddComponentParameter(63, "Sortable", (bool?)false);
        builder.AddComponentParameter(64, "ShowColumnOptions", (bool?)false);
        builder.AddComponentParameter(65, "ShowFilterIcon", (bool?)false);
        builder.AddComponentParameter(66, "CellTemplate",
            (RenderFragment<CellContext<WorkplaceDto>>)(context => cell =>
            {
                cell.OpenComponent<MudChip<string>>(67);
                // A row whose id equals the employee's primary id shows a green "Primary" chip;
                // every other row shows a default "Secondary" chip.
                cell.AddComponentParameter(68, "Color", IsPrimary(context.Item) ? Color.Success : Color.Default);
                cell.AddComponentParameter(69, "Label", true);
                cell.AddComponentParameter(70, "Size", Size.Small);
                cell.AddComponentParameter(71, "ChildContent", (RenderFragment)(chip =>
                    chip.AddContent(72, IsPrimary(context.Item) ? "Primary" : "Secondary")));
                cell.CloseComponent();
            }));
        builder.CloseComponent();

        builder.OpenComponent<TemplateColumn<WorkplaceDto>>(74);
        // The action column has no title, and its cell classes push the view button to the right.
        builder.AddComponentParameter(75, "CellClass", "d-flex align-center justify-end gap-5");
        builder.AddComponentParameter(76, "ShowColumnOptions", (bool?)false);
        builder.AddComponentParameter(77, "ShowFilterIcon", (bool?)false);
        builder.AddComponentParameter(78, "Sortable", (bool?)false);
        builder.AddComponentParameter(79, "CellTemplate",
            (RenderFragment<CellContext<WorkplaceDto>>)(context => cell =>
            {
                cell.OpenComponent<MudTooltip>(80);
                cell.AddComponentParameter(81, "Text", "View Details");
                cell.AddComponentParameter(82, "ChildContent", (RenderFragment)(tooltip =>
                {
                    tooltip.OpenComponent<MudFab>(83);
                    tooltip.AddComponentParameter(84, "Class", "ml-auto");
                    tooltip.AddComponentParameter(85, "StartIcon", Icons.Material.Filled.Search);
                    tooltip.AddComponentParameter(86, "Size", Size.Small);
                    tooltip.AddComponentParameter(87, "Color", Color.Success);
                    tooltip.AddComponentParameter(88, "OnClick",
                        EventCallback.Factory.Create<MouseEventArgs>(this, () => View(context.Item)));
                    tooltip.CloseComponent();
                }));
                cell.CloseComponent();
            }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The pager is rendered only when the list has at least one item; a null or empty list gets no
    /// pager.
    /// </summary>
    private void RenderPager(RenderTreeBuilder builder)
    {
        if (Employee.Workplaces?.Any() is true)
        {
            builder.OpenComponent<MudDataGridPager<WorkplaceDto>>(90);
            builder.CloseComponent();
        }
    }
}
