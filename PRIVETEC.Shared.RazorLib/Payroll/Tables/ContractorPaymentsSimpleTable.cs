/*
 * Renders a payroll table of contractor payment rows, with a toolbar for adding contractors,
 * filtering by department, saving and searching. The cascaded payroll feeds three computed views:
 * the rows shown (filtered by department mode), the distinct departments offered in the department
 * picker, and the available contractors not yet on the payroll. Department mode rests on two
 * pieces of shared state, ShowAllContractors and SelectedDepartment. Those two select between all
 * contractors, contractors with no department, and one named department. The table applies the
 * free-text FilterFunc on top of that department filter. Saving and adding call the injected
 * commands while an overlay is shown.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;
using PRIVETEC.Shared.RazorLib.Payroll.Columns;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.Search;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using PRIVETEC.Shared.Payroll.Payroll;

namespace PRIVETEC.Shared.RazorLib.Payroll.Tables;

public class ContractorPaymentsSimpleTable : ComponentBase
{
    private string _searchString;
    /// <summary>
    /// Together with SelectedDepartment this encodes three modes: true with null shows everyone,
    /// false with null shows contractors with no department, and false with a department shows only
    /// that department.
    /// </summary>
    private bool ShowAllContractors { get; set; } = true;
    private PayrollDepartment _selectedDepartment;

    [Inject] public ContractorItemCommands ContractorItemCommands { get; set; }

    [CascadingParameter] [EditorRequired] public PayrollDto Payroll { get; set; }
    [Parameter] [EditorRequired] public Action EarningsUpdated { get; set; }

    /// <summary>
    /// Recomputed on every read, so each render and each pager check sees the payroll's current
    /// items, sorted by contractor name.
    /// </summary>
    private IEnumerable<PayrollContractorItemDto> ContractorItems
    {
        get
        {
            var contractorItems = Payroll.ContractorItems
                .Where(x =>
                {
                    // True when the component is not in show-all mode, which is when the
                    // department test below applies; in show-all mode every item passes.
                    var showAllContractors = ShowAllContractors == false;

                    if (showAllContractors)
                    {
                        // A null SelectedDepartment matches items whose contractor has no
                        // department. This is how the "No Department" mode works. A chosen
                        // department matches by name, since Departments keeps one entry per name.
                        var foundDepartment = SelectedDepartment is null
                            ? x.Contractor.Department?.DepartmentPId == null
                            : SelectedDepartment.Name == x.Contractor.Department?.Name;
                        if (foundDepartment == false)
                            return false;
                    }

                    return true;
                })
                .OrderBy(x => x.Contractor.Name);

            return contractorItems;
        }
    }

    /// <summary>
    /// DistinctBy keeps the first department met for each name, so two department objects sharing a
    /// name appear once; entries with no department are left out.
    /// </summary>
    private IEnumerable<PayrollDepartment> Departments => Payroll.ContractorItems
        .Where(x => x.Contractor.Department is not null)
        .Select(x => x.Contractor.Department)
        .DistinctBy(x => x.Name)
        .OrderBy(x => x.Name);

    /// <summary>
    /// Available contractors whose ContractorPId is not already on a payroll item, sorted by name.
    /// For example, with A, B and C available and A already added, the picker offers B then C.
    /// </summary>
    protected IEnumerable<PayrollContractor> Contractors => Payroll.AvailableContractors
        .Where(x => Payroll.ContractorItems
            .Select(ei => ei.Contractor)
            .Any(e => x.ContractorPId == e.ContractorPId) == false)
        .OrderBy(x => x.Name);

    private bool LoadingData { get; set; }
    private bool LoadOverlay { get; set; }

    /// <summary>
    /// Turns the overlay on and re-renders straight away so it is visible while Update runs, then
    /// hides it and re-renders again.
    /// </summary>
    private async Task SavePayroll()
    {
        LoadOverlay = true;
        StateHasChanged();

        await ContractorItemCommands.Update();

        LoadOverlay = false;
        StateHasChanged();
    }

    private async Task<IEnumerable<PayrollDepartment>> SearchDepartments(string value)
    {
        return DepartmentSearch.Search(Departments, value);
    }

    protected async Task<IEnumerable<PayrollContractor>> SearchContractors(string value)
    {
        return ContractorSearch.Search(Contractors, value);
    }

    /// <summary>
    /// While showing all contractors it returns null, so the picker shows no department text.
    /// Otherwise a null value displays as "No Department", matching the mode where
    /// SelectedDepartment is null but the filter is active.
    /// </summary>
    private Func<PayrollDepartment, string> DepartmentDisplayFunc => department =>
    {
        if (ShowAllContractors)
            return null;

        return department is null
            ? "No Department"
            : department.Name;
    };

    /// <summary>
    /// Bound to the picker's clear button, which is only offered outside show-all mode; it returns
    /// the component to showing every contractor.
    /// </summary>
    private void ClearDepartmentAndShowAllContractors()
    {
        ShowAllContractors = true;
        SelectedDepartment = null;
    }

    /// <summary>
    /// Sets the filter to active with no department, which the row filter treats as matching
    /// contractors whose department is missing.
    /// </summary>
    private void NoDepartment()
    {
        ShowAllContractors = false;
        SelectedDepartment = null;
    }

    private void AllContractors()
    {
        ShowAllContractors = true;
        SelectedDepartment = null;
    }

    /// <summary>
    /// Choosing a department switches off show-all mode. Assigning null leaves the mode as it was,
    /// so a null from ValueChanged does not by itself leave No Department mode; only the clear
    /// button or the All Contractors button resets it.
    /// </summary>
    private PayrollDepartment SelectedDepartment 
    { 
        get => _selectedDepartment;
        set
        {
            _selectedDepartment = value;
            if (value is not null)
            {
                ShowAllContractors = false;
            }
        }
    }
    
    protected PayrollContractor SelectedContractor { get; set; }
    
    /// <summary>
    /// Wired to the contractor picker's ValueChanged. A null value, such as when the picker clears,
    /// is ignored. Otherwise it builds a request from this payroll's PublicId and the contractor's
    /// id and passes it to the Add command.
    /// </summary>
    protected async Task AddContractorItem(PayrollContractor payrollContractor)
    {
        if (payrollContractor is null)
            return;

        LoadOverlay = true;

        var addCommandContractorItemRequest = new AddContractorItemRequest(
            PayrollPId: Payroll.PublicId,
            ContractorPId: payrollContractor.ContractorPId);

        await ContractorItemCommands.Add(
            addCommandContractorItemRequest);

        LoadOverlay = false;
    }

    /// <summary>
    /// An empty or whitespace-only search keeps every row. Otherwise a row matches when the name,
    /// the ContractorPId text or the CheckContractorId starts with the search text, ignoring case.
    /// For example, "jo" matches "John Smith" but not "Mary Jones".
    /// </summary>
    private Func<PayrollContractorItemDto, bool> FilterFunc => x =>
    {
        if (string.IsNullOrWhiteSpace(_searchString))
            return true;
        
        if (x.Contractor.Name.StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;

        if (x.Contractor.ContractorPId.ToString().StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;

        if (x.Contractor.CheckContractorId.StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;

        return false;
    };

    /// <summary>
    /// "No Department" is shown only in No Department mode, where the flag is off and no department
    /// is chosen; both other modes show "Show All Contractors".
    /// </summary>
    public string PlaceholderText
    {
        get
        {
            if (ShowAllContractors || SelectedDepartment is not null)
                return "Show All Contractors";

            return "No Department";
        }
    }

    /// <summary>
    /// Wraps the table in a CascadingValue of the payroll so the row components receive it, then
    /// adds the loading overlay after the table, driven by LoadOverlay.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<PayrollDto>>(0);
        builder.AddComponentParameter(1, "Value", Payroll);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)BuildTable);
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(157);
        builder.AddComponentParameter(158, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    /// <summary>
    /// The table receives the already department-filtered rows plus FilterFunc for text search.
    /// Each row is a ContractorEarningColumns given its item and the EarningsUpdated callback.
    /// </summary>
    private void BuildTable(RenderTreeBuilder builder)
    {
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "payroll-table");

        builder.OpenComponent<MudTable<PayrollContractorItemDto>>(5);
        builder.AddComponentParameter(6, "Items", ContractorItems);
        builder.AddComponentParameter(7, "Filter", FilterFunc);
        builder.AddComponentParameter(8, "Bordered", true);
        builder.AddComponentParameter(9, "Striped", false);
        builder.AddComponentParameter(10, "Hover", true);
        builder.AddComponentParameter(11, "Breakpoint", Breakpoint.None);
        builder.AddComponentParameter(12, "Loading", LoadingData);
        builder.AddComponentParameter(13, "ToolBarContent", (RenderFragment)BuildToolBar);
        builder.AddComponentParameter(108, "HeaderContent", (RenderFragment)BuildHeader);
        builder.AddComponentParameter(150, "RowTemplate", (RenderFragment<PayrollContractorItemDto>)(context => row =>
        {
            row.OpenComponent<ContractorEarningColumns>(151);
            row.AddComponentParameter(152, "ContractorItem", context);
            row.AddComponentParameter(153, "EarningsUpdated", EarningsUpdated);
            row.CloseComponent();
        }));
        builder.AddComponentParameter(154, "PagerContent", (RenderFragment)(pager =>
        {
            // The pager is added only above ten rows. With 11 rows it appears; with 10 or fewer
            // the table shows no pager.
            if (ContractorItems.Count() > 10)
            {
                pager.OpenComponent<MudTablePager>(155);
                pager.CloseComponent();
            }
        }));
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// The toolbar holds the contractor picker, the department picker, the save button, a spacer
    /// and the search box, in that order.
    /// </summary>
    private void BuildToolBar(RenderTreeBuilder builder)
    {
        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "d-flex align-center w-100 gap-4");

        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "style", "min-width: 250px;");
        builder.OpenComponent<MudAutocomplete<PayrollContractor>>(18);
        builder.AddComponentParameter(19, "Placeholder", "Add Contractor To Payroll");
        builder.AddComponentParameter(20, "Immediate", true);
        builder.AddComponentParameter(21, "Value", SelectedContractor);
        // The cancellation token is ignored; the search runs synchronously over the in-memory
        // Contractors list.
        builder.AddComponentParameter(22, "SearchFunc", new Func<string, CancellationToken, Task<IEnumerable<PayrollContractor>>>((value, token) => SearchContractors(value)));
        builder.AddComponentParameter(23, "MaxItems", (int?)50);
        // Returning null keeps the picked contractor's text out of the input, because picking a
        // contractor adds it through ValueChanged rather than holding it as a selection.
        builder.AddComponentParameter(24, "ToStringFunc", new Func<PayrollContractor, string>(e => null));
        builder.AddComponentParameter(25, "Margin", Margin.Dense);
        builder.AddComponentParameter(26, "AnchorOrigin", Origin.BottomCenter);
        builder.AddComponentParameter(27, "Variant", Variant.Outlined);
        builder.AddComponentParameter(28, "SelectValueOnTab", true);
        builder.AddComponentParameter(29, "TransformOrigin", Origin.BottomCenter);
        builder.AddComponentParameter(30, "Adornment", Adornment.End);
        builder.AddComponentParameter(31, "AdornmentColor", Color.Info);
        builder.AddComponentParameter(32, "ValueChanged", EventCallback.Factory.Create<PayrollContractor>(this, AddContractorItem));
        builder.AddComponentParameter(33, "ItemTemplate", (RenderFragment<PayrollContractor>)(employee => item =>
        {
            item.OpenComponent<MudText>(34);
            item.AddComponentParameter(35, "Typo", Typo.body1);
            item.AddComponentParameter(36, "ChildContent", (RenderFragment)(text => text.AddContent(37, employee?.Name)));
            item.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(39, "div");
        builder.AddAttribute(40, "style", "min-width: 250px;");
        builder.OpenComponent<MudAutocomplete<PayrollDepartment>>(41);
        builder.AddComponentParameter(42, "Placeholder", PlaceholderText);
        builder.AddComponentParameter(43, "Required", true);
        builder.AddComponentParameter(44, "Immediate", true);
        builder.AddComponentParameter(45, "SearchFunc", new Func<string, CancellationToken, Task<IEnumerable<PayrollDepartment>>>((value, token) => SearchDepartments(value)));
        builder.AddComponentParameter(46, "ToStringFunc", DepartmentDisplayFunc);
        builder.AddComponentParameter(47, "MaxItems", (int?)50);
        builder.AddComponentParameter(48, "Margin", Margin.Dense);
        builder.AddComponentParameter(49, "AnchorOrigin", Origin.BottomCenter);
        builder.AddComponentParameter(50, "Variant", Variant.Outlined);
        builder.AddComponentParameter(51, "SelectValueOnTab", true);
        builder.AddComponentParameter(52, "TransformOrigin", Origin.BottomCenter);
        builder.AddComponentParameter(53, "Adornment", Adornment.End);
        builder.AddComponentParameter(54, "AdornmentColor", Color.Info);
        builder.AddComponentParameter(55, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearDepartmentAndShowAllContractors));
        // The clear button is offered only in a filtering mode, where there is something to reset.
        builder.AddComponentParameter(56, "Clearable", !ShowAllContractors);
        builder.AddComponentParameter(57, "Value", SelectedDepartment);
        // Routed through the SelectedDepartment setter, so a non-null pick also switches off
        // show-all mode.
        builder.AddComponentParameter(58, "ValueChanged", EventCallback.Factory.Create<PayrollDepartment>(this, value => SelectedDepartment = value));
        builder.AddComponentParameter(59, "ItemTemplate", (RenderFragment<PayrollDepartment>)(department => item =>
        {
            item.OpenComponent<MudText>(60);
            item.AddComponentParameter(61, "Typo", Typo.body1);
            item.AddComponentParameter(62, "ChildContent", (RenderFragment)(text => text.AddContent(63, department.Name)));
            item.CloseComponent();
        }));
        // The mode buttons are rendered below the department list inside the picker's dropdown.
        builder.AddComponentParameter(64, "AfterItemsTemplate", (RenderFragment)BuildDepartmentButtons);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<MudButton>(84);
        builder.AddComponentParameter(85, "Class", "px-6");
        builder.AddComponentParameter(86, "Variant", Variant.Filled);
        builder.AddComponentParameter(87, "Color", Color.Primary);
        builder.AddComponentParameter(88, "Size", Size.Small);
        builder.AddComponentParameter(89, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SavePayroll));
        builder.AddComponentParameter(90, "ChildContent", (RenderFragment)(text => text.AddContent(91, "Save Payments")));
        builder.CloseComponent();

        builder.OpenComponent<MudSpacer>(93);
        builder.CloseComponent();

        builder.OpenComponent<MudTextField<string>>(95);
        builder.AddComponentParameter(96, "Class", "mt-n5");
        builder.AddComponentParameter(97, "Placeholder", "Search by Contractor Id or Name");
        builder.AddComponentParameter(98, "Adornment", Adornment.Start);
        builder.AddComponentParameter(99, "AdornmentIcon", Icons.Material.Filled.Search);
        builder.AddComponentParameter(100, "IconSize", Size.Medium);
        builder.AddComponentParameter(101, "AdornmentColor", Color.Info);
        builder.AddComponentParameter(102, "Immediate", true);
        builder.AddComponentParameter(103, "Variant", Variant.Text);
        builder.AddComponentParameter(104, "Margin", Margin.Dense);
        builder.AddComponentParameter(105, "Clearable", true);
        builder.AddComponentParameter(106, "Value", _searchString);
        // Updating the field re-renders the table, which then re-applies FilterFunc with the new
        // text.
        builder.AddComponentParameter(107, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _searchString = value));
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// When no contractor on the payroll has a department, no divider or mode button is shown. In
    /// show-all mode the button switches to No Department; in either filtering mode it switches
    /// back to All Contractors.
    /// </summary>
    private void BuildDepartmentButtons(RenderTreeBuilder builder)
    {
        if (Departments.Any() == false)
            return;

        builder.OpenComponent<MudDivider>(65);
        builder.AddComponentParameter(66, "Class", "mt-n3 pb-3");
        builder.CloseComponent();

        if (SelectedDepartment is null && ShowAllContractors)
        {
            builder.OpenComponent<MudButton>(67);
            builder.AddComponentParameter(68, "Class", "mt-n2");
            builder.AddComponentParameter(69, "Variant", Variant.Text);
            builder.AddComponentParameter(70, "Color", Color.Info);
            builder.AddComponentParameter(71, "FullWidth", true);
            builder.AddComponentParameter(72, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, NoDepartment));
            builder.AddComponentParameter(73, "ChildContent", (RenderFragment)(text => text.AddContent(74, "No Department")));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<MudButton>(75);
            builder.AddComponentParameter(76, "Class", "mt-n2");
            builder.AddComponentParameter(77, "Variant", Variant.Text);
            builder.AddComponentParameter(78, "Color", Color.Info);
            builder.AddComponentParameter(79, "FullWidth", true);
            builder.AddComponentParameter(80, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AllContractors));
            builder.AddComponentParameter(81, "ChildContent", (RenderFragment)(text => text.AddContent(82, "All Contractors")));
            builder.CloseComponent();
        }
    }

    private void BuildHeader(RenderTreeBuilder builder)
    {
        AddHeaderCell(builder, 109, "Contractor", 16d);
        AddHeaderCell(builder, 115, "Payment Method", 14d);
        AddHeaderCell(builder, 121, "Workplace (Optional)", 14d);
        AddHeaderCell(builder, 127, "Net Pay", 14d);
        AddHeaderCell(builder, 133, "Amount / Pay Rate", 14d);
        AddHeaderCell(builder, 139, "Hours (Optional)", 14d);
        AddHeaderCell(builder, 145, "Reimbursement", 14d);
    }

    /// <summary>
    /// OpenRegion gives each cell its own sequence numbering, so the inner numbers 0 to 3 can
    /// repeat on every call without clashing. The caller's sequence, such as 109 or 115, only has
    /// to be distinct per cell. The width is passed to PayrollCssBuilder to build the cell style.
    /// </summary>
    private static void AddHeaderCell(RenderTreeBuilder builder, int sequence, string title, double width)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTh>(0);
        builder.AddComponentParameter(1, "Class", PayrollCssBuilder.HeaderCss);
        builder.AddComponentParameter(2, "Style", PayrollCssBuilder.ContractorHeaderStyle(width));
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(text => text.AddContent(0, title)));
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
