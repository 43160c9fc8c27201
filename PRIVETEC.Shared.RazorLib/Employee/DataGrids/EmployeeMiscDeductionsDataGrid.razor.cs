/*
 * Shows one employee's miscellaneous deductions in a MudBlazor data grid. The grid, its
 * empty-state panel and two drawers are built in code, not markup. Rows always come from
 * Employee.MiscellaneousDeductions, where null means "not loaded" and an empty list means "loaded,
 * none found". OnInitializedAsync and both refresh buttons go through RefreshData, which sets
 * nothing on Employee itself; the grid shows whatever that list holds at the next render. The
 * toolbar search box writes _searchString, and the grid's QuickFilter reads it through FilterFunc.
 * The two drawers are captured as references so that Add and View can open them.
 */
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.RazorLib.Deduction.Drawers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Employee.DataGrids;

public class EmployeeMiscDeductionsDataGrid : ComponentBase
{
    [Inject]
    public Client.Store.Queries.Payroll.Deduction.DeductionQueries DeductionQueries { get; set; } = null!;

    [Parameter, EditorRequired]
    public EmployeeDto Employee { get; set; } = null!;
    
    private AddMiscellaneousDeductionDrawer _addMiscellaneousDeductionDrawer = null!;

    private ViewMiscellaneousDeductionDrawer _viewMiscellaneousDeductionDrawer = null!;

    /// <summary>
    /// Formats both ends of the effective-date range as an abbreviated month name, a two-digit day
    /// and a four-digit year.
    /// </summary>
    private const string DateFormat = "MMM dd, yyyy";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are constant literals, so the renderer can match frames between
        // renders. They run on into the helper builders (8–38 toolbar, 40–92 columns, 94 pager),
        // so new frames need unused numbers.
        builder.OpenComponent<MudDataGrid<CheckDeduction>>(0);
        // Deductions never returns null: a missing list becomes an empty one, so the grid always
        // has a collection to bind.
        builder.AddComponentParameter(1, "Items", (IEnumerable<CheckDeduction>)Deductions);
        builder.AddComponentParameter(2, "Bordered", false);
        builder.AddComponentParameter(3, "Outlined", false);
        builder.AddComponentParameter(4, "Elevation", 0);
        builder.AddComponentParameter(5, "Hover", true);
        builder.AddComponentParameter(6, "Loading", LoadingData);
        // The grid calls this once per row on each render. Changing _searchString and re-rendering
        // is enough to refilter.
        builder.AddComponentParameter(7, "QuickFilter", new Func<CheckDeduction, bool>(FilterFunc));
        builder.AddAttribute(8, "ToolBarContent", (RenderFragment)BuildToolBarContent);
        // The gaps in the numbering here (39, then 93) leave room for the sequence numbers used
        // inside BuildColumns and BuildPagerContent.
        builder.AddAttribute(39, "Columns", (RenderFragment)BuildColumns);
        builder.AddAttribute(93, "PagerContent", (RenderFragment)BuildPagerContent);
        builder.CloseComponent();

        var deductions = Employee.MiscellaneousDeductions;
        // The empty-state panel is skipped while loading, so the grid's loading indicator is not
        // shown next to a "nothing here" message.
        if ((deductions == null || !deductions.Any()) && !LoadingData)
        {
            builder.OpenElement(95, "div");
            builder.AddAttribute(96, "class", "d-flex flex-column py-6");
            // Null and empty get different panels. An empty list shows "No Deductions Found"; a
            // null list shows "Deductions Not Loaded" with a Fetch button that runs RefreshData.
            if (Employee.MiscellaneousDeductions != null)
            {
                builder.OpenComponent<MudText>(97);
                builder.AddComponentParameter(98, "Class", "mx-auto");
                builder.AddComponentParameter(99, "Typo", Typo.h6);
                builder.AddAttribute(100, "ChildContent", (RenderFragment)(content =>
                    content.AddMarkupContent(101, "\n                No Deductions Found\n            ")));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<MudText>(102);
                builder.AddComponentParameter(103, "Class", "mb-3 mx-auto");
                builder.AddComponentParameter(104, "Typo", Typo.h6);
                builder.AddAttribute(105, "ChildContent", (RenderFragment)(content =>
                    content.AddMarkupContent(106, "\n                Deductions Not Loaded\n            ")));
                builder.CloseComponent();
                builder.OpenComponent<MudButton>(107);
                builder.AddComponentParameter(108, "Class", "mx-auto");
                builder.AddComponentParameter(109, "Color", Color.Primary);
                builder.AddComponentParameter(110, "Variant", Variant.Outlined);
                // The callback's receiver is this component, so it re-renders when the click is
                // handled and again when RefreshData's task finishes. That is what lets the
                // Loading flag show and then clear.
                builder.AddComponentParameter(111, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
                builder.AddAttribute(112, "ChildContent", (RenderFragment)(content =>
                    content.AddMarkupContent(113, "\n                Fetch Deductions\n            ")));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        builder.OpenComponent<AddMiscellaneousDeductionDrawer>(114);
        builder.AddComponentParameter(115, "Employee", Employee);
        // The field is filled only after the drawer has rendered once. Add depends on that, which
        // holds because its button appears in the same render.
        builder.AddComponentReferenceCapture(116, value => _addMiscellaneousDeductionDrawer = (AddMiscellaneousDeductionDrawer)value);
        builder.CloseComponent();
        builder.AddMarkupContent(117, "\n\n");
        builder.OpenComponent<ViewMiscellaneousDeductionDrawer>(118);
        // This drawer gets no parameters here; the row to show is passed later through OpenDrawer
        // in View.
        builder.AddComponentReferenceCapture(119, value => _viewMiscellaneousDeductionDrawer = (ViewMiscellaneousDeductionDrawer)value);
        builder.CloseComponent();
    }

    private void BuildToolBarContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(9);
        builder.AddComponentParameter(10, "Variant", Variant.Filled);
        builder.AddComponentParameter(11, "Color", Color.Primary);
        builder.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Add));
        builder.AddComponentParameter(13, "Size", Size.Small);
        builder.AddAttribute(14, "ChildContent", (RenderFragment)(content =>
            content.AddMarkupContent(15, "\n            Add Deduction\n        ")));
        builder.CloseComponent();
        builder.AddMarkupContent(16, "\n        ");
        builder.OpenComponent<MudSpacer>(17);
        builder.CloseComponent();
        builder.AddMarkupContent(18, "\n        ");
        builder.OpenComponent<MudTextField<string>>(19);
        builder.AddComponentParameter(20, "Class", "mt-0 mb-6");
        builder.AddComponentParameter(21, "Immediate", true);
        builder.AddComponentParameter(22, "Placeholder", "Search by Deduction Id or Description");
        builder.AddComponentParameter(23, "Adornment", Adornment.Start);
        builder.AddComponentParameter(24, "AdornmentIcon", Icons.Material.Filled.Search);
        builder.AddComponentParameter(25, "IconSize", Size.Medium);
        builder.AddComponentParameter(26, "Clearable", true);
        // Clearing sets the search to null. FilterFunc treats null like blank text, so every row
        // shows again.
        builder.AddComponentParameter(27, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { _searchString = null!; }));
        builder.AddComponentParameter(28, "Value", _searchString);
        // Immediate makes this fire on each keystroke. The component then re-renders, and the grid
        // reapplies FilterFunc with the new text.
        builder.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { _searchString = value; }));
        builder.CloseComponent();
        builder.AddMarkupContent(30, "\n        ");
        builder.OpenComponent<MudTooltip>(31);
        builder.AddComponentParameter(32, "Text", "Refresh the data in the table");
        builder.AddComponentParameter(33, "Placement", Placement.Start);
        builder.AddAttribute(34, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudIconButton>(35);
            content.AddComponentParameter(36, "Class", "ml-3");
            content.AddComponentParameter(37, "Icon", Icons.Material.Filled.Refresh);
            content.AddComponentParameter(38, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TemplateColumn<CheckDeduction>>(40);
        builder.AddComponentParameter(41, "Title", "Effective Dates");
        // The casts to bool? are needed: the parameter value must match the nullable property
        // type, or setting it fails at render time.
        builder.AddComponentParameter(42, "Sortable", (bool?)false);
        builder.AddComponentParameter(43, "ShowColumnOptions", (bool?)false);
        builder.AddComponentParameter(44, "ShowFilterIcon", (bool?)false);
        builder.AddAttribute(45, "CellTemplate", (RenderFragment<CellContext<CheckDeduction>>)(context => cell =>
        {
            // A missing start date renders nothing. The arrow span appears only when an end date
            // exists, so an open-ended deduction shows just its start.
            cell.AddContent(46, context.Item.EffectiveStart?.ToString(DateFormat));
            if (context.Item.EffectiveEnd.HasValue)
            {
                cell.OpenElement(47, "span");
                cell.AddContent(48, "→ ");
                cell.AddContent(49, context.Item.EffectiveEnd?.ToString(DateFormat));
                cell.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(50, "\n        ");
        builder.OpenComponent<TemplateColumn<CheckDeduction>>(51);
        builder.AddComponentParameter(52, "Title", "Deduction");
        builder.AddComponentParameter(53, "Sortable", (bool?)false);
        builder.AddComponentParameter(54, "ShowColumnOptions", (bool?)false);
        builder.AddComponentParameter(55, "ShowFilterIcon", (bool?)false);
        builder.AddAttribute(56, "CellTemplate", (RenderFragment<CellContext<CheckDeduction>>)(context => cell =>
        {
            // A fixed amount wins over a percent. With amount 25 the cell shows 25 in
            // current-culture currency; with no amount and percent 3 it shows "3%". If both are
            // null, only the "%" sign appears.
            if (context.Item.Miscellaneous?.Amount.HasValue == true)
            {
                cell.AddContent(57, context.Item.Miscellaneous?.Amount?.ToString("C"));
                return;
            }
            cell.OpenElement(58, "span");
            cell.AddContent(59, context.Item.Miscellaneous?.Percent?.ToString());
            cell.AddContent(60, "%");
            cell.CloseElement();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(61, "\n        ");
        builder.OpenComponent<TemplateColumn<CheckDeduction>>(62);
        builder.AddComponentParameter(63, "Title", "Deduction Cap");
        builder.AddComponentParameter(64, "Sortable", (bool?)false);
        builder.AddComponentParameter(65, "ShowColumnOptions", (bool?)false);
        builder.AddComponentParameter(66, "ShowFilterIcon", (bool?)false);
        builder.AddAttribute(67, "CellTemplate", (RenderFragment<CellContext<CheckDeduction>>)(context => cell =>
        {
            // Left blank when there is no TotalAmount.
            cell.AddContent(68, context.Item.Miscellaneous?.TotalAmount?.ToString("C"));
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(69, "\n        ");
        builder.OpenComponent<TemplateColumn<CheckDeduction>>(70);
        builder.AddComponentParameter(71, "Title", "Description");
        builder.AddComponentParameter(72, "Sortable", (bool?)false);
        builder.AddComponentParameter(73, "ShowColumnOptions", (bool?)false);
        builder.AddComponentParameter(74, "ShowFilterIcon", (bool?)false);
        builder.AddAttribute(75, "CellTemplate", (RenderFragment<CellContext<CheckDeduction>>)(context => cell =>
        {
            cell.AddContent(76, context.Item.Description);
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(77, "\n        ");
        builder.OpenComponent<TemplateColumn<CheckDeduction>>(78);
        builder.AddComponentParameter(79, "CellClass", "d-flex align-center justify-end gap-5");
        builder.AddComponentParameter(80, "ShowColumnOptions", (bool?)false);
        builder.AddComponentParameter(81, "ShowFilterIcon", (bool?)false);
        builder.AddComponentParameter(82, "Sortable", (bool?)false);
        builder.AddAttribute(83, "CellTemplate", (RenderFragment<CellContext<CheckDeduction>>)(context => cell =>
        {
            cell.OpenComponent<MudTooltip>(84);
            cell.AddComponentParameter(85, "Text", "View Details");
            cell.AddAttribute(86, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudFab>(87);
                content.AddComponentParameter(88, "Class", "ml-auto");
                content.AddComponentParameter(89, "StartIcon", Icons.Material.Filled.Search);
                content.AddComponentParameter(90, "Size", Size.Small);
                content.AddComponentParameter(91, "Color", Color.Info);
                // The lambda captures this row's context.Item, so each row's button opens the
                // drawer for its own deduction.
                content.AddComponentParameter(92, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => View(context.Item)));
                content.CloseComponent();
            }));
            cell.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildPagerContent(RenderTreeBuilder builder)
    {
        var deductions = Employee.MiscellaneousDeductions;
        // The pager is rendered only when the list has rows, matching the empty-state panel shown
        // in BuildRenderTree.
        if (deductions != null && deductions.Any())
        {
            builder.OpenComponent<MudDataGridPager<CheckDeduction>>(94);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// True only while RefreshData awaits the query; it drives both the grid's Loading parameter
    /// and the empty-state check.
    /// </summary>
    private bool LoadingData { get; set; }

    private List<CheckDeduction> Deductions
    {
        // A fresh empty list is built on each read and never stored, so
        // Employee.MiscellaneousDeductions stays null and the "not loaded" state is kept.
        get { return Employee.MiscellaneousDeductions ?? new List<CheckDeduction>(); }
    }

    protected override async Task OnInitializedAsync()
    {
        // Only null triggers a fetch on first load. An already-loaded empty list is not fetched
        // again.
        if (Employee.MiscellaneousDeductions == null)
        {
            await RefreshData();
        }
        
        await base.OnInitializedAsync();
    }

    private async Task RefreshData()
    {
        // Set before the await: the event handling re-renders at the first await, so the grid
        // shows its loading state until the query completes.
        LoadingData = true;
        await DeductionQueries.GetAllByEmployee(Employee.PublicId);
        LoadingData = false;
    }

    private async Task Add()
    {
        // Relies on the reference captured in BuildRenderTree.
        await _addMiscellaneousDeductionDrawer.OpenDrawer();
    }

    private async Task View(CheckDeduction deduction)
    {
        // The drawer gets the clicked row as it is; no fetch happens here.
        await _viewMiscellaneousDeductionDrawer.OpenDrawer(deduction);
    }

    /// <summary>
    /// Starts empty, so all rows pass the filter until the user types.
    /// </summary>
    private string _searchString = "";

    /// <summary>
    /// A row passes when the search is blank, when Description contains the text anywhere, or when
    /// Id begins with it, all ignoring case. For example, "ab" keeps a row with Id "AB7" or
    /// Description "Lab fee", but not one with Id "XAB".
    /// </summary>
    private bool FilterFunc(CheckDeduction deduction)
    {
        if (string.IsNullOrWhiteSpace(_searchString))
            return true;
        if (deduction.Description.Contains(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        if (deduction.Id.StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        return false;
    }
}
