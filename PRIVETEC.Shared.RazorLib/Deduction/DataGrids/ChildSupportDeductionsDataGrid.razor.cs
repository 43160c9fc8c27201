/*
 * Lists child support deductions from the Fluxor store in a MudDataGrid and pairs each deduction
 * with its employee from the employee store, matched by CheckEmployeeId. The whole UI is built by
 * hand in BuildRenderTree. It renders the grid with a toolbar (add, search, refresh), its columns
 * and a pager, then an empty-state message, then two drawers whose references are captured for Add
 * and View. OnInitializedAsync fetches through DeductionQueries only when the store's list is
 * still null, and RefreshData sets LoadingData around that fetch. The search text in _searchString
 * feeds FilterFunc, which the grid uses as its quick filter.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Deduction;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ChildSupportDeductionCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Deduction.Drawers;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Deduction.DataGrids;

public class ChildSupportDeductionsDataGrid : FluxorComponent
{
    /// <summary>
    /// Read only to look up employees for the name column, the name sort and the name search; a
    /// deduction with no matching employee still shows, with a blank name.
    /// </summary>
    [Inject]
    public IState<EmployeeState> EmployeeState { get; set; } = null!;
    
    /// <summary>
    /// Source of every row. A null list and an empty list are handled differently: null shows
    /// "Deductions Not Loaded" with a fetch button and triggers a fetch on init, while empty shows
    /// "No Deductions Found".
    /// </summary>
    [Inject]
    public IState<ChildSupportDeductionState> ChildSupportDeductionState { get; set; } = null!;
    
    [Inject]
    public DeductionQueries DeductionQueries { get; set; } = null!;

    /// <summary>
    /// When true, the End Date, Deduction and Max Percent columns are left out of the grid.
    /// </summary>
    [Parameter]
    public bool ShowSimpleView { get; set; }

    /// <summary>
    /// Assigned by AddComponentReferenceCapture during rendering, so they are null until the first
    /// render; Add and View rely on the buttons that call them only existing after that render.
    /// </summary>
    private AddChildSupportDeductionDrawer _addChildSupportDeductionDrawer = null!;
    private ViewChildSupportDeductionDrawer _viewChildSupportDeductionDrawer = null!;

    /// <summary>
    /// Rebuilt on every access, pairing each deduction with the first employee whose
    /// CheckEmployeeId equals its Employee value. For example, deductions for "e1" and "e2" with
    /// only "e1" in the employee list give a second pair with a null Employee. A null deduction
    /// list gives an empty list instead of null, and the lookup is a linear scan per deduction.
    /// </summary>
    private List<ChildSupportDeductionPair> Deductions => ChildSupportDeductionState.Value.ChildSupportDeductions?
        .Select(b => new ChildSupportDeductionPair(
            EmployeeState.Value.Employees?.FirstOrDefault(e => e.CheckEmployeeId == b.Employee), b))
        .ToList() ?? [];

    private bool LoadingData { get; set; }

    /// <summary>
    /// Set to null by the clear button and to typed text by ValueChanged; FilterFunc treats null,
    /// empty and whitespace alike as no filter.
    /// </summary>
    private string _searchString = "";

    /// <summary>
    /// Sequence numbers are fixed literals per call site, including inside the ShowSimpleView
    /// branch, so Blazor's diff can match nodes across renders; changing the structure means
    /// keeping them unique and stable.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDataGrid<ChildSupportDeductionPair>>(0);
        // Evaluated once per render, so store changes show up when the FluxorComponent re-renders.
        builder.AddComponentParameter(1, "Items", (IEnumerable<ChildSupportDeductionPair>)Deductions);
        builder.AddComponentParameter(2, "Bordered", false);
        builder.AddComponentParameter(3, "Outlined", false);
        builder.AddComponentParameter(4, "Elevation", 0);
        builder.AddComponentParameter(5, "Hover", true);
        builder.AddComponentParameter(6, "Loading", LoadingData);
        // The grid calls FilterFunc per row, reading _searchString at that moment.
        builder.AddComponentParameter(7, "QuickFilter", new Func<ChildSupportDeductionPair, bool>(FilterFunc));
        builder.AddAttribute(8, "ToolBarContent", (RenderFragment)(toolbar =>
        {
            toolbar.OpenComponent<MudButton>(9);
            toolbar.AddComponentParameter(10, "Variant", Variant.Filled);
            toolbar.AddComponentParameter(11, "Color", Color.Primary);
            toolbar.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Add));
            toolbar.AddComponentParameter(13, "Size", Size.Small);
            toolbar.AddAttribute(14, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(15, "Add Deduction")));
            toolbar.CloseComponent();

            toolbar.OpenComponent<MudSpacer>(17);
            toolbar.CloseComponent();

            toolbar.OpenComponent<MudTextField<string>>(19);
            toolbar.AddComponentParameter(20, "Class", "mt-0 mb-6");
            // Immediate makes every keystroke raise ValueChanged instead of waiting for blur.
            toolbar.AddComponentParameter(21, "Immediate", true);
            toolbar.AddComponentParameter(22, "Placeholder", "Search by Employee Name, Description or Id");
            toolbar.AddComponentParameter(23, "Adornment", Adornment.Start);
            toolbar.AddComponentParameter(24, "AdornmentIcon", Icons.Material.Filled.Search);
            toolbar.AddComponentParameter(25, "IconSize", Size.Medium);
            toolbar.AddComponentParameter(26, "Clearable", true);
            toolbar.AddComponentParameter(27, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _searchString = null!));
            toolbar.AddComponentParameter(28, "Value", _searchString);
            // Because the callback is created with this component as receiver, setting
            // _searchString also re-renders this component, which passes fresh parameters to the
            // grid so the filter reapplies.
            toolbar.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _searchString = value));
            toolbar.CloseComponent();

            toolbar.OpenComponent<MudTooltip>(31);
            toolbar.AddComponentParameter(32, "Text", "Refresh the data in the table");
            toolbar.AddComponentParameter(33, "Placement", Placement.Bottom);
            toolbar.AddAttribute(34, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudIconButton>(35);
                content.AddComponentParameter(36, "Class", "ml-3");
                content.AddComponentParameter(37, "Icon", Icons.Material.Filled.Refresh);
                content.AddComponentParameter(38, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
                content.CloseComponent();
            }));
            toolbar.CloseComponent();
        }));
        builder.AddAttribute(39, "Columns", (RenderFragment)(columns =>
        {
            columns.OpenComponent<TemplateColumn<ChildSupportDeductionPair>>(40);
            columns.AddComponentParameter(41, "Title", "Employee");
            columns.AddComponentParameter(42, "Sortable", (bool?)true);
            columns.AddComponentParameter(43, "ShowColumnOptions", (bool?)false);
            columns.AddComponentParameter(44, "ShowFilterIcon", (bool?)false);
            // Rows without a matched employee sort by an empty string, so with ascending order
            // they come before any named employee.
            columns.AddComponentParameter(45, "SortBy", new Func<ChildSupportDeductionPair, object>(x => x.Employee?.FullName ?? string.Empty));
            columns.AddComponentParameter(46, "InitialDirection", SortDirection.Ascending);
            // context.Item is the pair for the row being drawn; a null Employee adds null content
            // and leaves the cell blank.
            columns.AddAttribute(47, "CellTemplate", (RenderFragment<CellContext<ChildSupportDeductionPair>>)(context => cell =>
                cell.AddContent(48, context.Item.Employee?.FullName)));
            columns.CloseComponent();

            columns.OpenComponent<TemplateColumn<ChildSupportDeductionPair>>(50);
            columns.AddComponentParameter(51, "Title", "Type");
            columns.AddComponentParameter(52, "Sortable", (bool?)false);
            columns.AddComponentParameter(53, "ShowColumnOptions", (bool?)false);
            columns.AddComponentParameter(54, "ShowFilterIcon", (bool?)false);
            columns.AddAttribute(55, "CellTemplate", (RenderFragment<CellContext<ChildSupportDeductionPair>>)(context => cell =>
                cell.AddContent(56, context.Item.Deduction.Type.Description())));
            columns.CloseComponent();

            columns.OpenComponent<TemplateColumn<ChildSupportDeductionPair>>(58);
            columns.AddComponentParameter(59, "Title", "Start Date");
            columns.AddComponentParameter(60, "Sortable", (bool?)false);
            columns.AddComponentParameter(61, "ShowColumnOptions", (bool?)false);
            columns.AddComponentParameter(62, "ShowFilterIcon", (bool?)false);
            // A null EffectiveStart yields a null string and an empty cell; the format gives, for
            // example, "Mar 05, 2024".
            columns.AddAttribute(63, "CellTemplate", (RenderFragment<CellContext<ChildSupportDeductionPair>>)(context => cell =>
                cell.AddContent(64, context.Item.Deduction.EffectiveStart?.ToString("MMM dd, yyyy"))));
            columns.CloseComponent();

            if (!ShowSimpleView)
            {
                columns.OpenComponent<TemplateColumn<ChildSupportDeductionPair>>(65);
                columns.AddComponentParameter(66, "Title", "End Date");
                columns.AddComponentParameter(67, "Sortable", (bool?)false);
                columns.AddComponentParameter(68, "ShowColumnOptions", (bool?)false);
                columns.AddComponentParameter(69, "ShowFilterIcon", (bool?)false);
                columns.AddAttribute(70, "CellTemplate", (RenderFragment<CellContext<ChildSupportDeductionPair>>)(context => cell =>
                    cell.AddContent(71, context.Item.Deduction.EffectiveEnd?.ToString("MMM dd, yyyy"))));
                columns.CloseComponent();

                columns.OpenComponent<TemplateColumn<ChildSupportDeductionPair>>(73);
                columns.AddComponentParameter(74, "Title", "Deduction");
                columns.AddComponentParameter(75, "Sortable", (bool?)false);
                columns.AddComponentParameter(76, "ShowColumnOptions", (bool?)false);
                columns.AddComponentParameter(77, "ShowFilterIcon", (bool?)false);
                // "C" formats with the current culture's currency settings, so 125.5 shows as
                // "$125.50" under en-US; a null Amount leaves the cell empty.
                columns.AddAttribute(78, "CellTemplate", (RenderFragment<CellContext<ChildSupportDeductionPair>>)(context => cell =>
                    cell.AddContent(79, context.Item.Deduction.ChildSupport.Amount?.ToString("C"))));
                columns.CloseComponent();

                columns.OpenComponent<TemplateColumn<ChildSupportDeductionPair>>(81);
                columns.AddComponentParameter(82, "Title", "Max Percent");
                columns.AddComponentParameter(83, "Sortable", (bool?)false);
                columns.AddComponentParameter(84, "ShowColumnOptions", (bool?)false);
                columns.AddComponentParameter(85, "ShowFilterIcon", (bool?)false);
                columns.AddAttribute(86, "CellTemplate", (RenderFragment<CellContext<ChildSupportDeductionPair>>)(context => cell =>
                {
                    // The value and the "%" are separate nodes, so 25 renders as "25%".
                    cell.AddContent(87, context.Item.Deduction.ChildSupport.MaxPercent);
                    cell.AddMarkupContent(88, "%");
                }));
                columns.CloseComponent();
            }

            columns.OpenComponent<TemplateColumn<ChildSupportDeductionPair>>(89);
            columns.AddComponentParameter(90, "Title", "Description");
            columns.AddComponentParameter(91, "Sortable", (bool?)false);
            columns.AddComponentParameter(92, "ShowColumnOptions", (bool?)false);
            columns.AddComponentParameter(93, "ShowFilterIcon", (bool?)false);
            columns.AddAttribute(94, "CellTemplate", (RenderFragment<CellContext<ChildSupportDeductionPair>>)(context => cell =>
                cell.AddContent(95, context.Item.Deduction.Description)));
            columns.CloseComponent();

            columns.OpenComponent<TemplateColumn<ChildSupportDeductionPair>>(97);
            // Unnamed, unsortable column holding only the per-row view button, right-aligned by
            // the flex classes.
            columns.AddComponentParameter(98, "CellClass", "d-flex align-center justify-end gap-5");
            columns.AddComponentParameter(99, "ShowColumnOptions", (bool?)false);
            columns.AddComponentParameter(100, "ShowFilterIcon", (bool?)false);
            columns.AddComponentParameter(101, "Sortable", (bool?)false);
            columns.AddAttribute(102, "CellTemplate", (RenderFragment<CellContext<ChildSupportDeductionPair>>)(context => cell =>
            {
                cell.OpenComponent<MudTooltip>(103);
                cell.AddComponentParameter(104, "Text", "View Details");
                cell.AddAttribute(105, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<MudFab>(106);
                    content.AddComponentParameter(107, "Class", "ml-auto");
                    content.AddComponentParameter(108, "StartIcon", Icons.Material.Filled.Search);
                    content.AddComponentParameter(109, "Size", Size.Small);
                    content.AddComponentParameter(110, "Color", Color.Info);
                    // The lambda captures this row's context, so each button opens the drawer for
                    // its own deduction.
                    content.AddComponentParameter(111, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => View(context.Item.Deduction)));
                    content.CloseComponent();
                }));
                cell.CloseComponent();
            }));
            columns.CloseComponent();
        }));
        builder.AddAttribute(112, "PagerContent", (RenderFragment)(pager =>
        {
            // Tests the raw store list, not the filtered rows, so the pager stays visible even
            // when the search hides every row.
            if (ChildSupportDeductionState.Value.ChildSupportDeductions?.Any() ?? false)
            {
                pager.OpenComponent<MudDataGridPager<ChildSupportDeductionPair>>(113);
                pager.CloseComponent();
            }
        }));
        builder.CloseComponent();

        // Skipped while loading so neither message flashes during a fetch; the grid itself still
        // renders above with its Loading flag.
        if (!(ChildSupportDeductionState.Value.ChildSupportDeductions?.Any() ?? false) && !LoadingData)
        {
            builder.OpenElement(114, "div");
            builder.AddAttribute(115, "class", "d-flex flex-column py-6");
            if (ChildSupportDeductionState.Value.ChildSupportDeductions is not null)
            {
                builder.OpenComponent<MudText>(116);
                builder.AddComponentParameter(117, "Class", "mx-auto");
                builder.AddComponentParameter(118, "Typo", Typo.h6);
                builder.AddAttribute(119, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(120, "No Deductions Found")));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<MudText>(121);
                builder.AddComponentParameter(122, "Class", "mb-3 mx-auto");
                builder.AddComponentParameter(123, "Typo", Typo.h6);
                builder.AddAttribute(124, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(125, "Deductions Not Loaded")));
                builder.CloseComponent();

                builder.OpenComponent<MudButton>(126);
                builder.AddComponentParameter(127, "Class", "mx-auto");
                builder.AddComponentParameter(128, "Color", Color.Primary);
                builder.AddComponentParameter(129, "Variant", Variant.Outlined);
                builder.AddComponentParameter(130, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
                builder.AddAttribute(131, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(132, "Fetch Deductions")));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        // Both drawers are always rendered, whether or not rows exist, so their references get
        // captured on the first render.
        builder.OpenComponent<AddChildSupportDeductionDrawer>(133);
        builder.AddComponentReferenceCapture(134, value => _addChildSupportDeductionDrawer = (AddChildSupportDeductionDrawer)value);
        builder.CloseComponent();

        builder.OpenComponent<ViewChildSupportDeductionDrawer>(136);
        builder.AddComponentReferenceCapture(137, value => _viewChildSupportDeductionDrawer = (ViewChildSupportDeductionDrawer)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Fetching only when the list is null lets a list already in the store be reused without a new
    /// query when the component is created again.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        if (ChildSupportDeductionState.Value.ChildSupportDeductions is null)
        {
            await RefreshData();
        }
        
        await base.OnInitializedAsync();
    }

    /// <summary>
    /// Setting LoadingData before the await matters: when the query yields, Blazor renders with the
    /// spinner on, then renders again after the handler or init step completes with it off.
    /// </summary>
    private async Task RefreshData()
    {
        LoadingData = true;
        
        // The returned task's result is not read; the grid only ever reads rows from
        // ChildSupportDeductionState.
        await DeductionQueries.GetAll(false, true);
        
        LoadingData = false;
    }

    /// <summary>
    /// Valid only after the first render has captured the drawer reference.
    /// </summary>
    private async Task Add()
    {
        await _addChildSupportDeductionDrawer.OpenDrawer();
    }

    /// <summary>
    /// Hands the deduction alone to the drawer; the matched employee is not passed.
    /// </summary>
    private async Task View(CheckDeduction deduction)
    {
        await _viewChildSupportDeductionDrawer.OpenDrawer(deduction);
    }
    
    /// <summary>
    /// Returns true for the first test that matches, in this order: blank search, employee name
    /// contains, description contains, Id starts with, all case-insensitive. For example, "ab"
    /// keeps a row with Id "ab12" but not one with Id "x-ab", unless its name or description
    /// contains "ab".
    /// </summary>
    private bool FilterFunc(ChildSupportDeductionPair deductionPair)
    {
        if (string.IsNullOrWhiteSpace(_searchString))
            return true;
        
        // The ?. with ?? false makes a row with no matched employee fall through to the
        // description test instead of matching.
        if (deductionPair.Employee?.FullName.Contains(_searchString, StringComparison.OrdinalIgnoreCase) ?? false)
            return true;
        
        if (deductionPair.Deduction.Description.Contains(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        
        if (deductionPair.Deduction.Id.StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        
        return false;
    }
    
    /// <summary>
    /// Employee is nullable because the lookup in Deductions may find no employee; Deduction is
    /// always the store's item.
    /// </summary>
    private record ChildSupportDeductionPair(EmployeeDto? Employee, CheckDeduction Deduction);
}
