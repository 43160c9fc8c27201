/*
 * Shows miscellaneous payroll deductions from Fluxor state in a MudBlazor data grid, where each
 * deduction is paired with its matching employee from the employee state. The toolbar has an add
 * button, a live search box and a refresh button, and each row has a button that opens a details
 * drawer. On initialization the component fetches deductions through DeductionQueries only when
 * the state list is still null. The grid reads rows from state rather than from the query's return
 * value. The two drawers are rendered on every pass, and their references are captured during
 * rendering; Add and View use those references, so they depend on at least one completed render.
 */
using Fluxor.Blazor.Web.Components;
using MudBlazor;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.MiscellaneousDeductionCase;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Deduction;
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.RazorLib.Deduction.Drawers;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.Shared.RazorLib.Deduction.DataGrids;

public class MiscellaneousDeductionsDataGrid : FluxorComponent
{
    /// <summary>
    /// Set by the reference captures at the end of BuildRenderTree, so they stay null until the
    /// first render has run; Add and View dereference them directly.
    /// </summary>
    private AddMiscellaneousDeductionDrawer _addMiscellaneousDeductionDrawer = null!;
    private ViewMiscellaneousDeductionDrawer _viewMiscellaneousDeductionDrawer = null!;

    [Inject]
    public IState<EmployeeState> EmployeeState { get; set; } = null!;

    [Inject]
    public IState<MiscellaneousDeductionState> MiscellaneousDeductionState { get; set; } = null!;

    [Inject]
    public DeductionQueries DeductionQueries { get; set; } = null!;

    [Parameter]
    public bool ShowSimpleView { get; set; }

    /// <summary>
    /// Employee is null when the employee list is null or when no employee's CheckEmployeeId equals
    /// the deduction's Employee value.
    /// </summary>
    private record MiscellaneousDeductionPair(EmployeeDto? Employee, CheckDeduction Deduction);

    /// <summary>
    /// Rebuilt on every read, so each render creates a new list. Each deduction does a linear
    /// FirstOrDefault scan of the employees, so for example 50 deductions and 200 employees cost up
    /// to 10,000 comparisons. If two employees share a CheckEmployeeId, the first one wins. A null
    /// deduction list yields an empty list instead of null.
    /// </summary>
    private List<MiscellaneousDeductionPair> Deductions => MiscellaneousDeductionState.Value.MiscellaneousDeductions
        ?.Select(b => new MiscellaneousDeductionPair(EmployeeState.Value.Employees?.FirstOrDefault(e => e.CheckEmployeeId == b.Employee), b))
        .ToList() ?? new List<MiscellaneousDeductionPair>();

    /// <summary>
    /// Set by the search box on every keystroke and set to null by its clear button; FilterFunc
    /// treats null, empty and whitespace-only values as matching every row.
    /// </summary>
    private string _searchString = "";

    /// <summary>
    /// Changed only by RefreshData. It drives the grid's loading indicator and hides the
    /// empty-state block while a fetch is running.
    /// </summary>
    private bool LoadingData { get; set; }

    /// <summary>
    /// The render tree is built by hand, so each sequence number must stay a fixed literal tied to
    /// its source position. Blazor's diffing matches frames by these numbers, so reusing or
    /// computing them would break how updates are applied.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDataGrid<MiscellaneousDeductionPair>>(0);
        builder.AddComponentParameter(1, "Items", Deductions);
        builder.AddComponentParameter(2, "Bordered", false);
        builder.AddComponentParameter(3, "Outlined", false);
        builder.AddComponentParameter(4, "Elevation", 0);
        builder.AddComponentParameter(5, "Hover", true);
        builder.AddComponentParameter(6, "Loading", LoadingData);
        // The grid calls this once per row to decide what is visible, using the current
        // _searchString at render time.
        builder.AddComponentParameter(7, "QuickFilter", new Func<MiscellaneousDeductionPair, bool>(FilterFunc));
        builder.AddComponentParameter(8, "ToolBarContent", (RenderFragment)(toolbar =>
        {
            toolbar.OpenComponent<MudButton>(9);
            toolbar.AddComponentParameter(10, "Variant", Variant.Filled);
            toolbar.AddComponentParameter(11, "Color", Color.Primary);
            toolbar.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Add));
            toolbar.AddComponentParameter(13, "Size", Size.Small);
            toolbar.AddComponentParameter(14, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(15, "Add Deduction")));
            toolbar.CloseComponent();

            toolbar.OpenComponent<MudSpacer>(16);
            toolbar.CloseComponent();

            toolbar.OpenComponent<MudTextField<string>>(17);
            toolbar.AddComponentParameter(18, "Class", "mt-0 mb-6");
            toolbar.AddComponentParameter(19, "Immediate", true);
            toolbar.AddComponentParameter(20, "Placeholder", "Search by Employee Name, Description or Id");
            toolbar.AddComponentParameter(21, "Adornment", Adornment.Start);
            toolbar.AddComponentParameter(22, "AdornmentIcon", Icons.Material.Filled.Search);
            toolbar.AddComponentParameter(23, "IconSize", Size.Medium);
            toolbar.AddComponentParameter(24, "Clearable", true);
            // The clear button stores null rather than an empty string; FilterFunc's
            // IsNullOrWhiteSpace check handles both the same way.
            toolbar.AddComponentParameter(25, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _searchString = null!));
            toolbar.AddComponentParameter(26, "Value", _searchString);
            // With Immediate set, each keystroke raises ValueChanged. Because the callback is
            // created with this component as receiver, the grid re-renders and the quick filter
            // runs again.
            toolbar.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _searchString = value));
            toolbar.CloseComponent();

            toolbar.OpenComponent<MudTooltip>(28);
            toolbar.AddComponentParameter(29, "Text", "Refresh the data in the table");
            toolbar.AddComponentParameter(30, "Placement", Placement.Bottom);
            toolbar.AddComponentParameter(31, "ChildContent", (RenderFragment)(tooltip =>
            {
                tooltip.OpenComponent<MudIconButton>(32);
                tooltip.AddComponentParameter(33, "Class", "ml-3");
                tooltip.AddComponentParameter(34, "Icon", Icons.Material.Filled.Refresh);
                tooltip.AddComponentParameter(35, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
                tooltip.CloseComponent();
            }));
            toolbar.CloseComponent();
        }));
        builder.AddComponentParameter(36, "Columns", (RenderFragment)(columns =>
        {
            columns.OpenComponent<TemplateColumn<MiscellaneousDeductionPair>>(37);
            columns.AddComponentParameter(38, "Title", "Employee");
            columns.AddComponentParameter(39, "Sortable", (bool?)true);
            columns.AddComponentParameter(40, "ShowColumnOptions", (bool?)false);
            columns.AddComponentParameter(41, "ShowFilterIcon", (bool?)false);
            // Rows with no matched employee sort on an empty string instead of null, so the
            // comparison never sees a null key.
            columns.AddComponentParameter(42, "SortBy", new Func<MiscellaneousDeductionPair, object>(x => x.Employee?.FullName ?? string.Empty));
            columns.AddComponentParameter(43, "InitialDirection", SortDirection.Ascending);
            columns.AddComponentParameter(44, "CellTemplate", (RenderFragment<CellContext<MiscellaneousDeductionPair>>)(context => cell =>
                cell.AddContent(45, context.Item.Employee?.FullName)));
            columns.CloseComponent();

            columns.OpenComponent<TemplateColumn<MiscellaneousDeductionPair>>(46);
            columns.AddComponentParameter(47, "Title", "Type");
            columns.AddComponentParameter(48, "Sortable", (bool?)false);
            columns.AddComponentParameter(49, "ShowColumnOptions", (bool?)false);
            columns.AddComponentParameter(50, "ShowFilterIcon", (bool?)false);
            columns.AddComponentParameter(51, "CellTemplate", (RenderFragment<CellContext<MiscellaneousDeductionPair>>)(context => cell =>
                cell.AddContent(52, context.Item.Deduction.Type.Description())));
            columns.CloseComponent();

            columns.OpenComponent<TemplateColumn<MiscellaneousDeductionPair>>(53);
            columns.AddComponentParameter(54, "Title", "Start Date");
            columns.AddComponentParameter(55, "Sortable", (bool?)false);
            columns.AddComponentParameter(56, "ShowColumnOptions", (bool?)false);
            columns.AddComponentParameter(57, "ShowFilterIcon", (bool?)false);
            // A null EffectiveStart gives an empty cell; otherwise the format is abbreviated
            // month, two-digit day and four-digit year.
            columns.AddComponentParameter(58, "CellTemplate", (RenderFragment<CellContext<MiscellaneousDeductionPair>>)(context => cell =>
                cell.AddContent(59, context.Item.Deduction.EffectiveStart?.ToString("MMM dd, yyyy"))));
            columns.CloseComponent();

            // In simple view the End Date, Deduction and Deduction Cap columns are left out, while
            // Employee, Type, Start Date, Description and the action column remain.
            if (!ShowSimpleView)
            {
                columns.OpenComponent<TemplateColumn<MiscellaneousDeductionPair>>(60);
                columns.AddComponentParameter(61, "Title", "End Date");
                columns.AddComponentParameter(62, "Sortable", (bool?)false);
                columns.AddComponentParameter(63, "ShowColumnOptions", (bool?)false);
                columns.AddComponentParameter(64, "ShowFilterIcon", (bool?)false);
                columns.AddComponentParameter(65, "CellTemplate", (RenderFragment<CellContext<MiscellaneousDeductionPair>>)(context => cell =>
                    cell.AddContent(66, context.Item.Deduction.EffectiveEnd?.ToString("MMM dd, yyyy"))));
                columns.CloseComponent();

                columns.OpenComponent<TemplateColumn<MiscellaneousDeductionPair>>(67);
                columns.AddComponentParameter(68, "Title", "Deduction");
                columns.AddComponentParameter(69, "Sortable", (bool?)false);
                columns.AddComponentParameter(70, "ShowColumnOptions", (bool?)false);
                columns.AddComponentParameter(71, "ShowFilterIcon", (bool?)false);
                // The "C" format uses the current culture's currency symbol and decimals, and a
                // null Amount leaves the cell blank.
                columns.AddComponentParameter(72, "CellTemplate", (RenderFragment<CellContext<MiscellaneousDeductionPair>>)(context => cell =>
                    cell.AddContent(73, context.Item.Deduction.Miscellaneous.Amount?.ToString("C"))));
                columns.CloseComponent();

                columns.OpenComponent<TemplateColumn<MiscellaneousDeductionPair>>(74);
                columns.AddComponentParameter(75, "Title", "Deduction Cap");
                columns.AddComponentParameter(76, "Sortable", (bool?)false);
                columns.AddComponentParameter(77, "ShowColumnOptions", (bool?)false);
                columns.AddComponentParameter(78, "ShowFilterIcon", (bool?)false);
                // TotalAmount is shown under the "Deduction Cap" heading with the same currency
                // formatting and the same null handling.
                columns.AddComponentParameter(79, "CellTemplate", (RenderFragment<CellContext<MiscellaneousDeductionPair>>)(context => cell =>
                    cell.AddContent(80, context.Item.Deduction.Miscellaneous.TotalAmount?.ToString("C"))));
                columns.CloseComponent();
            }

            columns.OpenComponent<TemplateColumn<MiscellaneousDeductionPair>>(81);
            columns.AddComponentParameter(82, "Title", "Description");
            columns.AddComponentParameter(83, "Sortable", (bool?)false);
            columns.AddComponentParameter(84, "ShowColumnOptions", (bool?)false);
            columns.AddComponentParameter(85, "ShowFilterIcon", (bool?)false);
            columns.AddComponentParameter(86, "CellTemplate", (RenderFragment<CellContext<MiscellaneousDeductionPair>>)(context => cell =>
                cell.AddContent(87, context.Item.Deduction.Description)));
            columns.CloseComponent();

            columns.OpenComponent<TemplateColumn<MiscellaneousDeductionPair>>(88);
            columns.AddComponentParameter(89, "CellClass", "d-flex align-center justify-end gap-5");
            columns.AddComponentParameter(90, "ShowColumnOptions", (bool?)false);
            columns.AddComponentParameter(91, "ShowFilterIcon", (bool?)false);
            columns.AddComponentParameter(92, "Sortable", (bool?)false);
            // The cell template closes over context.Item, so each row's button opens the drawer
            // with that row's own deduction.
            columns.AddComponentParameter(93, "CellTemplate", (RenderFragment<CellContext<MiscellaneousDeductionPair>>)(context => cell =>
            {
                cell.OpenComponent<MudTooltip>(94);
                cell.AddComponentParameter(95, "Text", "View Details");
                cell.AddComponentParameter(96, "ChildContent", (RenderFragment)(tooltip =>
                {
                    tooltip.OpenComponent<MudFab>(97);
                    tooltip.AddComponentParameter(98, "Class", "ml-auto");
                    tooltip.AddComponentParameter(99, "StartIcon", Icons.Material.Filled.Search);
                    tooltip.AddComponentParameter(100, "Size", Size.Small);
                    tooltip.AddComponentParameter(101, "Color", Color.Info);
                    tooltip.AddComponentParameter(102, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => View(context.Item.Deduction)));
                    tooltip.CloseComponent();
                }));
                cell.CloseComponent();
            }));
            columns.CloseComponent();
        }));
        builder.AddComponentParameter(103, "PagerContent", (RenderFragment)(pager =>
        {
            // The check runs against the unfiltered state list, not the filtered rows. The pager
            // is therefore shown whenever any deduction exists, even if the search hides every
            // row.
            if (MiscellaneousDeductionState.Value.MiscellaneousDeductions?.Any() == true)
            {
                pager.OpenComponent<MudDataGridPager<MiscellaneousDeductionPair>>(104);
                pager.CloseComponent();
            }
        }));
        builder.CloseComponent();

        // Shown only when no fetch is running and the list is null or empty. A null list means
        // nothing has been loaded, so a fetch button is offered; an empty list means a fetch
        // returned no deductions.
        if (MiscellaneousDeductionState.Value.MiscellaneousDeductions?.Any() != true && !LoadingData)
        {
            builder.OpenElement(105, "div");
            builder.AddAttribute(106, "class", "d-flex flex-column py-6");
            // This separates "loaded but empty" from "never loaded", since both fail the Any check
            // above.
            if (MiscellaneousDeductionState.Value.MiscellaneousDeductions != null)
            {
                builder.OpenComponent<MudText>(107);
                builder.AddComponentParameter(108, "Class", "mx-auto");
                builder.AddComponentParameter(109, "Typo", Typo.h6);
                builder.AddComponentParameter(110, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(111, "No Deductions Found")));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<MudText>(112);
                builder.AddComponentParameter(113, "Class", "mb-3 mx-auto");
                builder.AddComponentParameter(114, "Typo", Typo.h6);
                builder.AddComponentParameter(115, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(116, "Deductions Not Loaded")));
                builder.CloseComponent();

                builder.OpenComponent<MudButton>(117);
                builder.AddComponentParameter(118, "Class", "mx-auto");
                builder.AddComponentParameter(119, "Color", Color.Primary);
                builder.AddComponentParameter(120, "Variant", Variant.Outlined);
                // This button calls the same refresh path as the toolbar icon, so it sets the
                // loading flag in the same way.
                builder.AddComponentParameter(121, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
                builder.AddComponentParameter(122, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(123, "Fetch Deductions")));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        // The drawers are rendered outside the grid and outside the empty-state branch, so their
        // references are captured whatever the data looks like.
        builder.OpenComponent<AddMiscellaneousDeductionDrawer>(124);
        builder.AddComponentReferenceCapture(125, drawer => _addMiscellaneousDeductionDrawer = (AddMiscellaneousDeductionDrawer)drawer);
        builder.CloseComponent();

        builder.OpenComponent<ViewMiscellaneousDeductionDrawer>(126);
        builder.AddComponentReferenceCapture(127, drawer => _viewMiscellaneousDeductionDrawer = (ViewMiscellaneousDeductionDrawer)drawer);
        builder.CloseComponent();
    }

    /// <summary>
    /// Deductions already held in state are reused, so returning to this component skips the fetch.
    /// Only a null list, meaning never loaded, triggers RefreshData.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        if (MiscellaneousDeductionState.Value.MiscellaneousDeductions == null)
        {
            await RefreshData();
        }

        await base.OnInitializedAsync();
    }

    /// <summary>
    /// LoadingData is set before the await so that the render Blazor performs when the call yields
    /// shows the loading state. The fetched deductions reach the grid through
    /// MiscellaneousDeductionState, not through a return value. If GetAll throws, the reset to
    /// false is not reached.
    /// </summary>
    private async Task RefreshData()
    {
        LoadingData = true;
        await DeductionQueries.GetAll(false, true);
        LoadingData = false;
    }

    private async Task Add()
    {
        // This uses the reference captured during rendering; it opens the add drawer with no
        // deduction passed in.
        await _addMiscellaneousDeductionDrawer.OpenDrawer();
    }

    private async Task View(CheckDeduction deduction)
    {
        // The deduction comes from the row's closure in the action column, so the drawer receives
        // the same instance held in state.
        await _viewMiscellaneousDeductionDrawer.OpenDrawer(deduction);
    }

    /// <summary>
    /// The checks run in order and return at the first match. Employee name and description match a
    /// case-insensitive substring, while Id must match as a case-insensitive prefix. For example,
    /// "ab" matches the Id "AB123" but not "XAB1", and it matches a description containing "Cab".
    /// Rows with no matched employee skip the name check and can still match on description or Id.
    /// </summary>
    private bool FilterFunc(MiscellaneousDeductionPair deductionPair)
    {
        if (string.IsNullOrWhiteSpace(_searchString))
            return true;

        if (deductionPair.Employee?.FullName.Contains(_searchString, StringComparison.OrdinalIgnoreCase) == true)
            return true;

        if (deductionPair.Deduction.Description.Contains(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        
        if (deductionPair.Deduction.Id.StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;

        return false;
    }
}
