/*
 * Shows employee benefits from the Fluxor benefit state in a MudBlazor data grid. Each benefit is
 * paired with the employee from the employee state whose CheckEmployeeId equals the benefit's
 * Employee value. BuildRenderTree emits the grid with its toolbar (add, search, refresh), its
 * columns and its pager, then an empty-state message and the add and view drawers, whose
 * references Add and View later use. On first initialization a null benefit list triggers
 * RefreshData, which asks EmployeeBenefitQueries for all benefits and toggles LoadingData around
 * the call. The search text lives in a field that FilterFunc reads each time the grid applies its
 * quick filter.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Benefit;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeBenefitCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Benefit.Drawers;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.Linq;

namespace PRIVETEC.Shared.RazorLib.Benefit.DataGrids;

/// <summary>
/// Deriving from FluxorComponent makes the component re-render when the injected states change, so
/// a refreshed benefit list or employee list shows up without explicit StateHasChanged calls.
/// </summary>
public class EmployeeBenefitsDataGrid : FluxorComponent
{
    [Inject]
    public IState<EmployeeState> EmployeeState { get; set; }
    [Inject]
    public IState<EmployeeBenefitState> EmployeeBenefitState { get; set; }
    [Inject]
    public EmployeeBenefitQueries EmployeeBenefitQueries { get; set; }
    /// <summary>
    /// When true, the Period, End Date, Company Contribution and Employee Contribution columns are
    /// left out; Employee, Type, Start Date, Description and the action column always render.
    /// </summary>
    [Parameter]
    public bool ShowSimpleView { get; set; }

    /// <summary>
    /// Starts empty and is set to null by the clear button; FilterFunc treats both null and
    /// whitespace as "match every row".
    /// </summary>
    private string _searchString = "";
    /// <summary>
    /// Employee is nullable because a benefit whose employee id matches no loaded employee, or any
    /// benefit while the employee list is null, still gets a row with no employee.
    /// </summary>
    private record EmployeeBenefitPair(EmployeeDto? Employee, CheckBenefit Benefit);
    /// <summary>
    /// Rebuilt on every access, and each benefit scans the employee list with FirstOrDefault, so
    /// the cost grows with benefits times employees; a null benefit list yields an empty list
    /// rather than null.
    /// </summary>
    private List<EmployeeBenefitPair> Benefits => EmployeeBenefitState.Value.EmployeeBenefits?
        .Select(b => new EmployeeBenefitPair(EmployeeState.Value.Employees?.FirstOrDefault(e => e.CheckEmployeeId == b.Employee), b))
        .ToList() ?? new List<EmployeeBenefitPair>();
    /// <summary>
    /// True only while RefreshData awaits the query; it drives the grid's loading indicator and
    /// hides the empty-state message so "No Benefits Found" does not flash during a fetch.
    /// </summary>
    private bool LoadingData { get; set; }
    /// <summary>
    /// Assigned by the reference captures at the end of BuildRenderTree, so these stay null until
    /// the first render completes; Add and View dereference them directly.
    /// </summary>
    private AddEmployeeBenefitDrawer _addEmployeeBenefitDrawer;
    private ViewEmployeeBenefitDrawer _viewEmployeeBenefitDrawer;

    /// <summary>
    /// Sequence numbers are fixed literals that Blazor uses to diff renders; the columns inside the
    /// ShowSimpleView checks keep their own numbers, so toggling that parameter inserts or removes
    /// just those columns. Gaps in the numbering are harmless, but reusing a number within one
    /// builder would confuse the diff.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDataGrid<EmployeeBenefitPair>>(0);
        builder.AddComponentParameter(1, "Items", (IEnumerable<EmployeeBenefitPair>)Benefits);
        builder.AddComponentParameter(2, "Bordered", false);
        builder.AddComponentParameter(3, "Outlined", false);
        builder.AddComponentParameter(4, "Elevation", 0);
        builder.AddComponentParameter(5, "Hover", true);
        builder.AddComponentParameter(6, "Loading", LoadingData);
        // The grid calls this delegate per row, and FilterFunc reads _searchString at call time,
        // so a re-render after typing is enough to re-filter.
        builder.AddComponentParameter(7, "QuickFilter", new Func<EmployeeBenefitPair, bool>(FilterFunc));
        builder.AddAttribute(8, "ToolBarContent", (RenderFragment)(toolbar =>
        {
            toolbar.OpenComponent<MudButton>(9);
            toolbar.AddComponentParameter(10, "Variant", Variant.Filled);
            toolbar.AddComponentParameter(11, "Color", Color.Primary);
            toolbar.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Add));
            toolbar.AddComponentParameter(13, "Size", Size.Small);
            toolbar.AddAttribute(14, "ChildContent", (RenderFragment)(content => content.AddContent(15, "Add Benefit")));
            toolbar.CloseComponent();

            toolbar.OpenComponent<MudSpacer>(17);
            toolbar.CloseComponent();

            toolbar.OpenComponent<MudTextField<string>>(19);
            toolbar.AddComponentParameter(20, "Class", "mt-0 mb-6");
            // Immediate makes ValueChanged fire as the user types; because the callback is created
            // with this as receiver, each change re-renders this component and the grid re-applies
            // FilterFunc.
            toolbar.AddComponentParameter(21, "Immediate", true);
            toolbar.AddComponentParameter(22, "Placeholder", "Search by Employee Name, Description or Id");
            toolbar.AddComponentParameter(23, "Adornment", Adornment.Start);
            toolbar.AddComponentParameter(24, "AdornmentIcon", Icons.Material.Filled.Search);
            toolbar.AddComponentParameter(25, "IconSize", Size.Medium);
            toolbar.AddComponentParameter(26, "Clearable", true);
            toolbar.AddComponentParameter(27, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { _searchString = null; }));
            toolbar.AddComponentParameter(28, "Value", _searchString);
            toolbar.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { _searchString = value; }));
            toolbar.CloseComponent();

            toolbar.OpenComponent<MudTooltip>(31);
            toolbar.AddComponentParameter(32, "Text", "Refresh the data in the table");
            toolbar.AddComponentParameter(33, "Placement", Placement.Top);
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
            columns.OpenComponent<TemplateColumn<EmployeeBenefitPair>>(40);
            columns.AddComponentParameter(41, "Title", "Employee");
            columns.AddComponentParameter(42, "Sortable", (bool?)true);
            columns.AddComponentParameter(43, "ShowColumnOptions", (bool?)false);
            columns.AddComponentParameter(44, "ShowFilterIcon", (bool?)false);
            // Sorting uses the matched employee's name, with an empty string for rows without one
            // so the sort key is never null; InitialDirection makes the grid open sorted by name
            // ascending.
            columns.AddComponentParameter(45, "SortBy", new Func<EmployeeBenefitPair, object>(x => x.Employee?.FullName ?? string.Empty));
            columns.AddComponentParameter(46, "InitialDirection", SortDirection.Ascending);
            // AddContent with a null FullName renders nothing, leaving the cell blank for
            // unmatched benefits.
            columns.AddAttribute(47, "CellTemplate", (RenderFragment<CellContext<EmployeeBenefitPair>>)(context => cell =>
                cell.AddContent(48, context.Item.Employee?.FullName)));
            columns.CloseComponent();

            columns.OpenComponent<TemplateColumn<EmployeeBenefitPair>>(50);
            columns.AddComponentParameter(51, "Title", "Type");
            columns.AddComponentParameter(52, "Sortable", (bool?)false);
            columns.AddComponentParameter(53, "ShowColumnOptions", (bool?)false);
            columns.AddComponentParameter(54, "ShowFilterIcon", (bool?)false);
            columns.AddAttribute(55, "CellTemplate", (RenderFragment<CellContext<EmployeeBenefitPair>>)(context => cell =>
                cell.AddContent(56, context.Item.Benefit.BenefitType.Description())));
            columns.CloseComponent();

            if (!ShowSimpleView)
            {
                columns.OpenComponent<TemplateColumn<EmployeeBenefitPair>>(57);
                columns.AddComponentParameter(58, "Title", "Period");
                columns.AddComponentParameter(59, "Sortable", (bool?)false);
                columns.AddComponentParameter(60, "ShowColumnOptions", (bool?)false);
                columns.AddComponentParameter(61, "ShowFilterIcon", (bool?)false);
                columns.AddAttribute(62, "CellTemplate", (RenderFragment<CellContext<EmployeeBenefitPair>>)(context => cell =>
                    cell.AddContent(63, context.Item.Benefit.Period.Description())));
                columns.CloseComponent();
            }

            columns.OpenComponent<TemplateColumn<EmployeeBenefitPair>>(64);
            columns.AddComponentParameter(65, "Title", "Start Date");
            columns.AddComponentParameter(66, "Sortable", (bool?)false);
            columns.AddComponentParameter(67, "ShowColumnOptions", (bool?)false);
            columns.AddComponentParameter(68, "ShowFilterIcon", (bool?)false);
            // A null EffectiveStart leaves the cell blank; otherwise the date shows as abbreviated
            // month, two-digit day and four-digit year.
            columns.AddAttribute(69, "CellTemplate", (RenderFragment<CellContext<EmployeeBenefitPair>>)(context => cell =>
                cell.AddContent(70, context.Item.Benefit.EffectiveStart?.ToString("MMM dd, yyyy"))));
            columns.CloseComponent();

            if (!ShowSimpleView)
            {
                columns.OpenComponent<TemplateColumn<EmployeeBenefitPair>>(71);
                columns.AddComponentParameter(72, "Title", "End Date");
                columns.AddComponentParameter(73, "Sortable", (bool?)false);
                columns.AddComponentParameter(74, "ShowColumnOptions", (bool?)false);
                columns.AddComponentParameter(75, "ShowFilterIcon", (bool?)false);
                columns.AddAttribute(76, "CellTemplate", (RenderFragment<CellContext<EmployeeBenefitPair>>)(context => cell =>
                    cell.AddContent(77, context.Item.Benefit.EffectiveEnd?.ToString("MMM dd, yyyy"))));
                columns.CloseComponent();

                columns.OpenComponent<TemplateColumn<EmployeeBenefitPair>>(79);
                columns.AddComponentParameter(80, "Title", "Company Contribution");
                columns.AddComponentParameter(81, "Sortable", (bool?)false);
                columns.AddComponentParameter(82, "ShowColumnOptions", (bool?)false);
                columns.AddComponentParameter(83, "ShowFilterIcon", (bool?)false);
                columns.AddAttribute(84, "CellTemplate", (RenderFragment<CellContext<EmployeeBenefitPair>>)(context => cell =>
                {
                    // Up to three values can appear, written back to back with no separator: the
                    // period amount and contribution amount as currency in the current culture,
                    // then the percent with "%" appended. For example, a percent of 5 with no
                    // amounts renders "5%", while both amounts set to 100 under en-US render
                    // "$100.00$100.00".
                    var benefit = context.Item.Benefit;
                    if (benefit.CompanyPeriodAmount.HasValue)
                        cell.AddContent(85, benefit.CompanyPeriodAmount?.ToString("C"));
                    if (benefit.CompanyContributionAmount.HasValue)
                        cell.AddContent(86, benefit.CompanyContributionAmount?.ToString("C"));
                    if (benefit.CompanyContributionPercent.HasValue)
                    {
                        cell.OpenElement(87, "span");
                        cell.AddContent(88, benefit.CompanyContributionPercent?.ToString());
                        cell.AddContent(89, "%");
                        cell.CloseElement();
                    }
                }));
                columns.CloseComponent();

                columns.OpenComponent<TemplateColumn<EmployeeBenefitPair>>(91);
                columns.AddComponentParameter(92, "Title", "Employee Contribution");
                columns.AddComponentParameter(93, "Sortable", (bool?)false);
                columns.AddComponentParameter(94, "ShowColumnOptions", (bool?)false);
                columns.AddComponentParameter(95, "ShowFilterIcon", (bool?)false);
                columns.AddAttribute(96, "CellTemplate", (RenderFragment<CellContext<EmployeeBenefitPair>>)(context => cell =>
                {
                    // Same layout as the company column, using the employee-side amount and
                    // percent fields.
                    var benefit = context.Item.Benefit;
                    if (benefit.EmployeePeriodAmount.HasValue)
                        cell.AddContent(97, benefit.EmployeePeriodAmount?.ToString("C"));
                    if (benefit.EmployeeContributionAmount.HasValue)
                        cell.AddContent(98, benefit.EmployeeContributionAmount?.ToString("C"));
                    if (benefit.EmployeeContributionPercent.HasValue)
                    {
                        cell.OpenElement(99, "span");
                        cell.AddContent(100, benefit.EmployeeContributionPercent?.ToString());
                        cell.AddContent(101, "%");
                        cell.CloseElement();
                    }
                }));
                columns.CloseComponent();
            }

            columns.OpenComponent<TemplateColumn<EmployeeBenefitPair>>(102);
            columns.AddComponentParameter(103, "Title", "Description");
            columns.AddComponentParameter(104, "Sortable", (bool?)false);
            columns.AddComponentParameter(105, "ShowColumnOptions", (bool?)false);
            columns.AddComponentParameter(106, "ShowFilterIcon", (bool?)false);
            columns.AddAttribute(107, "CellTemplate", (RenderFragment<CellContext<EmployeeBenefitPair>>)(context => cell =>
                cell.AddContent(108, context.Item.Benefit.Description)));
            columns.CloseComponent();

            // Untitled, unsortable action column whose cell is right-aligned by the flex classes.
            columns.OpenComponent<TemplateColumn<EmployeeBenefitPair>>(110);
            columns.AddComponentParameter(111, "CellClass", "d-flex align-center justify-end gap-5");
            columns.AddComponentParameter(112, "ShowColumnOptions", (bool?)false);
            columns.AddComponentParameter(113, "ShowFilterIcon", (bool?)false);
            columns.AddComponentParameter(114, "Sortable", (bool?)false);
            columns.AddAttribute(115, "CellTemplate", (RenderFragment<CellContext<EmployeeBenefitPair>>)(context => cell =>
            {
                cell.OpenComponent<MudTooltip>(116);
                cell.AddComponentParameter(117, "Text", "View Details");
                cell.AddAttribute(118, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<MudFab>(119);
                    content.AddComponentParameter(120, "Class", "ml-auto");
                    content.AddComponentParameter(121, "StartIcon", Icons.Material.Filled.Search);
                    content.AddComponentParameter(122, "Size", Size.Small);
                    content.AddComponentParameter(123, "Color", Color.Info);
                    // The lambda captures this row's context, so each button opens the view drawer
                    // for its own benefit rather than the last one rendered.
                    content.AddComponentParameter(124, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => View(context.Item.Benefit)));
                    content.CloseComponent();
                }));
                cell.CloseComponent();
            }));
            columns.CloseComponent();
        }));
        builder.AddAttribute(125, "PagerContent", (RenderFragment)(pager =>
        {
            // Checks the raw state list, not the filtered rows, so the pager stays visible even
            // when the search hides every row.
            if (EmployeeBenefitState.Value.EmployeeBenefits?.Any() ?? false)
            {
                pager.OpenComponent<MudDataGridPager<EmployeeBenefitPair>>(126);
                pager.CloseComponent();
            }
        }));
        builder.CloseComponent();

        // With a null list, !null is null and ?? true makes the condition true; with an empty
        // list, !false is true. Either way the block appears only when not loading, and the inner
        // check separates the two cases.
        if ((!EmployeeBenefitState.Value.EmployeeBenefits?.Any() ?? true) && !LoadingData)
        {
            builder.OpenElement(127, "div");
            builder.AddAttribute(128, "class", "d-flex flex-column py-6");
            // An empty but non-null list means a fetch happened and returned nothing; a null list
            // means nothing was fetched yet, so the else branch offers a button that runs
            // RefreshData.
            if (EmployeeBenefitState.Value.EmployeeBenefits != null)
            {
                builder.OpenComponent<MudText>(129);
                builder.AddComponentParameter(130, "Class", "mx-auto");
                builder.AddComponentParameter(131, "Typo", Typo.h6);
                builder.AddAttribute(132, "ChildContent", (RenderFragment)(content => content.AddContent(133, "No Benefits Found")));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<MudText>(134);
                builder.AddComponentParameter(135, "Class", "mb-3 mx-auto");
                builder.AddComponentParameter(136, "Typo", Typo.h6);
                builder.AddAttribute(137, "ChildContent", (RenderFragment)(content => content.AddContent(138, "Benefits Not Loaded")));
                builder.CloseComponent();

                builder.OpenComponent<MudButton>(139);
                builder.AddComponentParameter(140, "Class", "mx-auto");
                builder.AddComponentParameter(141, "Color", Color.Primary);
                builder.AddComponentParameter(142, "Variant", Variant.Outlined);
                builder.AddComponentParameter(143, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
                builder.AddAttribute(144, "ChildContent", (RenderFragment)(content => content.AddContent(145, "Fetch Benefits")));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        // Both drawers render on every pass, independent of data or loading, so their references
        // are available for Add and View after the first render.
        builder.OpenComponent<AddEmployeeBenefitDrawer>(146);
        builder.AddComponentReferenceCapture(147, value => _addEmployeeBenefitDrawer = (AddEmployeeBenefitDrawer)value);
        builder.CloseComponent();

        builder.OpenComponent<ViewEmployeeBenefitDrawer>(149);
        builder.AddComponentReferenceCapture(150, value => _viewEmployeeBenefitDrawer = (ViewEmployeeBenefitDrawer)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Fetches only when the benefit list is null, so a list already in the state, even an empty
    /// one, is reused instead of being refetched each time the grid is created.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        if (EmployeeBenefitState.Value.EmployeeBenefits == null)
        {
            await RefreshData();
        }

        await base.OnInitializedAsync();
    }

    /// <summary>
    /// Used by OnInitializedAsync, the toolbar refresh button and the "Fetch Benefits" button.
    /// Setting LoadingData before the await lets the render that Blazor performs at the first await
    /// show the loading state; the render after the handler completes shows the data.
    /// </summary>
    private async Task RefreshData()
    {
        LoadingData = true;

        // Passes updateState: true and showSuccess: false; the grid reads rows only from
        // EmployeeBenefitState, so new rows appear only once that state changes.
        await EmployeeBenefitQueries.GetAll(showSuccess:false, updateState:true);

        LoadingData = false;
    }

    private async Task Add()
    {
        // Unlike View, passes null instead of a benefit to the drawer.
        await _addEmployeeBenefitDrawer.OpenDrawer(null);
    }

    private async Task View(CheckBenefit benefit)
    {
        await _viewEmployeeBenefitDrawer.OpenDrawer(benefit);
    }

    /// <summary>
    /// The checks run from cheapest exit to last: blank search matches everything, then a
    /// case-insensitive substring of the matched employee's full name, then a substring of the
    /// description, then a prefix of the benefit Id. So text matching the start of an Id selects
    /// that row, while the same text found only in the middle of the Id does not.
    /// </summary>
    private bool FilterFunc(EmployeeBenefitPair benefitPair)
    {
        if (string.IsNullOrWhiteSpace(_searchString))
            return true;
        // The ?. on Employee plus ?? false makes rows without a matched employee fall through to
        // the description and Id checks instead of matching.
        if (benefitPair.Employee?.FullName.Contains(_searchString, StringComparison.OrdinalIgnoreCase) ?? false)
            return true;
        if (benefitPair.Benefit.Description.Contains(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        if (benefitPair.Benefit.Id.StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        return false;
    }
}
