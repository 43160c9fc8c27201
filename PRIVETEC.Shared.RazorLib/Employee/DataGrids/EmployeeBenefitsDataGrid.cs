/*
 * Shows one employee's benefits in a MudBlazor data grid, building the markup in code rather than
 * in a Razor template. The grid reads Employee.Benefits on every render. When that list is null at
 * start-up, the component asks the injected query service to load it. The toolbar offers add,
 * search and refresh. Each row has a button that opens a detail drawer. Both drawers are always
 * rendered so their references are captured during the first render, before any button can call
 * Add or View.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Benefit;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Benefit.Drawers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Employee.DataGrids;

public class EmployeeBenefitsDataGrid : ComponentBase
{
    /// <summary>
    /// Formats dates with a three-letter month, a two-digit day and a four-digit year, for both
    /// ends of the effective range.
    /// </summary>
    private const string DateFormat = "MMM dd, yyyy";

    /// <summary>
    /// Bound two-way to the search field. The clear button sets it to null rather than "", and
    /// FilterFunc treats null, empty and whitespace alike as "no filter".
    /// </summary>
    private string _searchString = "";

    [Inject]
    public EmployeeBenefitQueries EmployeeBenefitQueries { get; set; }
    
    [Parameter]
    [EditorRequired]
    public EmployeeDto Employee { get; set; }

    /// <summary>
    /// Assigned by AddComponentReferenceCapture during rendering, so these stay null until the
    /// first render has finished.
    /// </summary>
    private AddEmployeeBenefitDrawer _addEmployeeBenefitDrawer;
    private ViewEmployeeBenefitDrawer _viewEmployeeBenefitDrawer;

    /// <summary>
    /// Drives the grid's Loading spinner and suppresses the empty-state block, so "Benefits Not
    /// Loaded" is not shown while a fetch is in flight.
    /// </summary>
    private bool LoadingData { get; set; }
    
    /// <summary>
    /// Falls back to a new empty list when Benefits is null, so the grid's Items is never null.
    /// Only the empty-state logic below still tells "not loaded" (null) from "loaded but empty".
    /// </summary>
    private List<CheckBenefit> Benefits => Employee.Benefits ?? [];

    protected override async Task OnInitializedAsync()
    {
        // Only a null list triggers a fetch. An empty list counts as already loaded and is left
        // alone.
        if (Employee.Benefits == null)
            await RefreshData();
        
        await base.OnInitializedAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals at each call site, as Blazor's render-tree diffing
        // expects. Reordering or reusing them within this method would confuse the diff.
        builder.OpenComponent<MudDataGrid<CheckBenefit>>(0);
        builder.AddComponentParameter(1, "Items", Benefits);
        builder.AddComponentParameter(2, "Bordered", false);
        builder.AddComponentParameter(3, "Outlined", false);
        builder.AddComponentParameter(4, "Elevation", 0);
        builder.AddComponentParameter(5, "Hover", true);
        builder.AddComponentParameter(6, "Loading", LoadingData);
        // The casts fix the delegate type, because AddComponentParameter takes an object and a
        // method group alone has no type.
        builder.AddComponentParameter(7, "QuickFilter", (Func<CheckBenefit, bool>)FilterFunc);
        builder.AddComponentParameter(8, "ToolBarContent", (RenderFragment)BuildToolBar);
        builder.AddComponentParameter(9, "Columns", (RenderFragment)BuildColumns);
        builder.AddComponentParameter(10, "PagerContent", (RenderFragment)BuildPager);
        builder.CloseComponent();

        // The empty state appears only when there are no rows and no fetch is running. A null list
        // gets a fetch button, while an empty list just says nothing was found.
        if ((Employee.Benefits == null || !Employee.Benefits.Any()) && !LoadingData)
        {
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "d-flex flex-column py-6");

            if (Employee.Benefits != null)
            {
                builder.OpenComponent<MudText>(13);
                builder.AddComponentParameter(14, "Class", "mx-auto");
                builder.AddComponentParameter(15, "Typo", Typo.h6);
                builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(text => text.AddContent(0, "No Benefits Found")));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<MudText>(17);
                builder.AddComponentParameter(18, "Class", "mb-3 mx-auto");
                builder.AddComponentParameter(19, "Typo", Typo.h6);
                builder.AddComponentParameter(20, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Benefits Not Loaded")));
                builder.CloseComponent();

                builder.OpenComponent<MudButton>(21);
                builder.AddComponentParameter(22, "Class", "mx-auto");
                builder.AddComponentParameter(23, "Color", Color.Primary);
                builder.AddComponentParameter(24, "Variant", Variant.Outlined);
                // Through an EventCallback, the component re-renders when RefreshData yields and
                // again when it finishes, so the spinner and the result both show.
                builder.AddComponentParameter(25, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
                builder.AddComponentParameter(26, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Fetch Benefits")));
                builder.CloseComponent();
            }

            builder.CloseElement();
        }

        // The drawers sit outside the grid and outside the empty-state branch, so they exist
        // whatever the data state is.
        builder.OpenComponent<AddEmployeeBenefitDrawer>(27);
        builder.AddComponentReferenceCapture(28, value => _addEmployeeBenefitDrawer = (AddEmployeeBenefitDrawer)value);
        builder.CloseComponent();

        builder.OpenComponent<ViewEmployeeBenefitDrawer>(29);
        builder.AddComponentReferenceCapture(30, value => _viewEmployeeBenefitDrawer = (ViewEmployeeBenefitDrawer)value);
        builder.CloseComponent();
    }

    private void BuildToolBar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(0);
        builder.AddComponentParameter(1, "Variant", Variant.Filled);
        builder.AddComponentParameter(2, "Color", Color.Primary);
        builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Add));
        builder.AddComponentParameter(4, "Size", Size.Small);
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Add Benefit")));
        builder.CloseComponent();

        builder.OpenComponent<MudSpacer>(6);
        builder.CloseComponent();

        builder.OpenComponent<MudTextField<string>>(7);
        builder.AddComponentParameter(8, "Class", "mt-0 mb-6");
        builder.AddComponentParameter(9, "Immediate", true);
        builder.AddComponentParameter(10, "Placeholder", "Search by Benefit Id or Description");
        builder.AddComponentParameter(11, "Adornment", Adornment.Start);
        builder.AddComponentParameter(12, "AdornmentIcon", Icons.Material.Filled.Search);
        builder.AddComponentParameter(13, "IconSize", Size.Medium);
        builder.AddComponentParameter(14, "Clearable", true);
        // Clearing sets null, which FilterFunc accepts as "show everything".
        builder.AddComponentParameter(15, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { _searchString = null; }));
        builder.AddComponentParameter(16, "Value", _searchString);
        // Immediate makes every keystroke update _searchString. The callback then re-renders this
        // component, and the grid's QuickFilter runs against the new text.
        builder.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { _searchString = value; }));
        builder.CloseComponent();

        builder.OpenComponent<MudTooltip>(18);
        builder.AddComponentParameter(19, "Text", "Refresh the data in the table");
        builder.AddComponentParameter(20, "Placement", Placement.Start);
        builder.AddComponentParameter(21, "ChildContent", (RenderFragment)(tooltip =>
        {
            tooltip.OpenComponent<MudIconButton>(0);
            tooltip.AddComponentParameter(1, "Class", "ml-3");
            tooltip.AddComponentParameter(2, "Icon", Icons.Material.Filled.Refresh);
            tooltip.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
            tooltip.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildColumns(RenderTreeBuilder builder)
    {
        // Each column gets its own region through AddColumn, so every cell template can number its
        // frames from zero.
        AddColumn(builder, 0, "Type", context => cell =>
        {
            cell.AddContent(0, context.Item.BenefitType.Description());
        });

        AddColumn(builder, 1, "Period", context => cell =>
        {
            cell.AddContent(0, context.Item.Period.Description());
        });

        AddColumn(builder, 2, "Effective Dates", context => cell =>
        {
            // A missing start date adds null content, which renders as nothing.
            cell.AddContent(0, context.Item.EffectiveStart?.ToString(DateFormat));

            // The end date is appended only when present, giving "start → end". An open-ended
            // benefit shows only its start.
            if (context.Item.EffectiveEnd.HasValue)
            {
                cell.OpenElement(1, "span");
                cell.AddContent(2, "→ ");
                cell.AddContent(3, context.Item.EffectiveEnd?.ToString(DateFormat));
                cell.CloseElement();
            }
        });

        AddColumn(builder, 3, "Company Contribution", context => cell =>
        {
            // Each present value is appended in this order: period amount, contribution amount,
            // then percentage. Amounts use the current culture's currency format ("C"), and no
            // separator is added between them.
            if (context.Item.CompanyPeriodAmount.HasValue)
                cell.AddContent(0, context.Item.CompanyPeriodAmount?.ToString("C"));

            if (context.Item.CompanyContributionAmount.HasValue)
                cell.AddContent(1, context.Item.CompanyContributionAmount?.ToString("C"));

            if (context.Item.CompanyContributionPercent.HasValue)
            {
                cell.OpenElement(2, "span");
                // The percentage uses the value's default ToString, so 5.5 displays as "5.5%".
                cell.AddContent(3, context.Item.CompanyContributionPercent?.ToString());
                cell.AddContent(4, "%");
                cell.CloseElement();
            }
        });

        AddColumn(builder, 4, "Employee Contribution", context => cell =>
        {
            if (context.Item.EmployeePeriodAmount.HasValue)
                cell.AddContent(0, context.Item.EmployeePeriodAmount?.ToString("C"));

            if (context.Item.EmployeeContributionAmount.HasValue)
                cell.AddContent(1, context.Item.EmployeeContributionAmount?.ToString("C"));

            if (context.Item.EmployeeContributionPercent.HasValue)
            {
                cell.OpenElement(2, "span");
                cell.AddContent(3, context.Item.EmployeeContributionPercent?.ToString());
                cell.AddContent(4, "%");
                cell.CloseElement();
            }
        });

        AddColumn(builder, 5, "Description", context => cell =>
        {
            cell.AddContent(0, context.Item.Description);
        });

        // The last column has no title and no sort or filter controls. It holds only the view
        // button, right-aligned by CellClass.
        builder.OpenComponent<TemplateColumn<CheckBenefit>>(6);
        builder.AddComponentParameter(7, "CellClass", "d-flex align-center justify-end gap-5");
        builder.AddComponentParameter(8, "ShowColumnOptions", false);
        builder.AddComponentParameter(9, "ShowFilterIcon", false);
        builder.AddComponentParameter(10, "Sortable", false);
        builder.AddComponentParameter(11, "CellTemplate", (RenderFragment<CellContext<CheckBenefit>>)(context => cell =>
        {
            cell.OpenComponent<MudTooltip>(0);
            cell.AddComponentParameter(1, "Text", "View Details");
            cell.AddComponentParameter(2, "ChildContent", (RenderFragment)(tooltip =>
            {
                tooltip.OpenComponent<MudFab>(0);
                tooltip.AddComponentParameter(1, "Class", "ml-auto");
                tooltip.AddComponentParameter(2, "StartIcon", Icons.Material.Filled.Search);
                tooltip.AddComponentParameter(3, "Size", Size.Small);
                tooltip.AddComponentParameter(4, "Color", Color.Info);
                // The lambda captures this row's item, so each button opens the drawer for its own
                // benefit.
                tooltip.AddComponentParameter(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => View(context.Item)));
                tooltip.CloseComponent();
            }));
            cell.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// OpenRegion scopes the inner sequence numbers 0 to 5. Every column can reuse them, as long as
    /// each call passes a distinct sequence, here 0 to 5 from BuildColumns.
    /// </summary>
    private static void AddColumn(RenderTreeBuilder builder, int sequence, string title, RenderFragment<CellContext<CheckBenefit>> cellTemplate)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<TemplateColumn<CheckBenefit>>(0);
        builder.AddComponentParameter(1, "Title", title);
        builder.AddComponentParameter(2, "Sortable", false);
        builder.AddComponentParameter(3, "ShowColumnOptions", false);
        builder.AddComponentParameter(4, "ShowFilterIcon", false);
        builder.AddComponentParameter(5, "CellTemplate", cellTemplate);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void BuildPager(RenderTreeBuilder builder)
    {
        // The pager is shown only when the list exists and has at least one item. The comparison
        // with true treats a null list as false.
        if (Employee.Benefits?.Any() == true)
        {
            builder.OpenComponent<MudDataGridPager<CheckBenefit>>(0);
            builder.CloseComponent();
        }
    }
    
    /// <summary>
    /// Sets LoadingData before the await so the render at the first yield shows the spinner. If the
    /// query throws, the reset below is not reached. The query's result is not read here, and the
    /// grid still renders from Employee.Benefits.
    /// </summary>
    private async Task RefreshData()
    {
        LoadingData = true;
        
        await EmployeeBenefitQueries.GetAllByEmployee(Employee.PublicId, false, true);

        LoadingData = false;
    }

    /// <summary>
    /// Depends on _addEmployeeBenefitDrawer having been captured, which the first render guarantees
    /// before the toolbar button exists.
    /// </summary>
    private async Task Add()
    {
        await _addEmployeeBenefitDrawer.OpenDrawer(Employee);
    }
    
    /// <summary>
    /// Passes the clicked row's benefit straight to the view drawer, which is captured the same way
    /// as the add drawer.
    /// </summary>
    private async Task View(CheckBenefit benefit)
    {
        await _viewEmployeeBenefitDrawer.OpenDrawer(benefit);
    }
    
    /// <summary>
    /// Runs once per row whenever the grid filters. The description matches anywhere in the text
    /// and the Id only as a prefix, both ignoring case. For example, "med" matches description
    /// "Medical Plan" and Id "MED-01" but not Id "x-med".
    /// </summary>
    private bool FilterFunc(CheckBenefit benefit)
    {
        if (string.IsNullOrWhiteSpace(_searchString))
            return true;

        if (benefit.Description.Contains(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;

        if (benefit.Id.StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;

        return false;
    }
}
