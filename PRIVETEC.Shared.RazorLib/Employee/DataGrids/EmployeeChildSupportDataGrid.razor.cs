/*
 * Renders an employee's child support deductions as a MudDataGrid, built by hand with
 * RenderTreeBuilder, with a toolbar for adding, searching and refreshing, a row of columns per
 * deduction, a pager and an empty-state message. On initialization, and whenever Refresh or Fetch
 * is clicked, it calls DeductionQueries for the employee and shows a loading state while that call
 * runs. The grid reads Employee.ChildSupportDeductions at each render; this component never
 * assigns the query result itself. The Add and View actions open two drawers through references
 * captured during rendering. The search box writes _searchString, which FilterFunc reads as the
 * grid's quick filter.
 */
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.RazorLib.Deduction.Drawers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Deduction;

namespace PRIVETEC.Shared.RazorLib.Employee.DataGrids;

public class EmployeeChildSupportDataGrid : ComponentBase
{
	[Inject]
	public DeductionQueries DeductionQueries { get; set; }
	/// <summary>
	/// The employee represents one of the companies employees.
	/// </summary>
	[Parameter, EditorRequired]
	public EmployeeDto Employee { get; set; }
	/// <summary>
	/// True only while RefreshData awaits the query. It drives the grid's Loading spinner and hides
	/// the empty-state block, so "Not Loaded" does not flash during a fetch.
	/// </summary>
	private bool LoadingData { get; set; }
	
	// Drawers
	private AddChildSupportDeductionDrawer _addChildSupportDeductionDrawer;
	/// <summary>
	/// Both drawer fields are set by the reference captures at the end of BuildRenderTree, so they
	/// stay null until the first render completes.
	/// </summary>
	private ViewChildSupportDeductionDrawer _viewChildSupportDeductionDrawer;
	
	/// <summary>
	/// Falls back to a new empty list so the grid never receives null Items. The empty-state logic
	/// below reads the raw property instead, because it must tell "never loaded" (null) from
	/// "loaded but empty".
	/// </summary>
	private List<CheckDeduction> Deductions => Employee.ChildSupportDeductions ?? new List<CheckDeduction>();

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Sequence numbers are hard-coded literals that Blazor's diffing uses to match frames
		// between renders, so each one must stay fixed and unique at its position in the code.
		builder.OpenComponent<MudDataGrid<CheckDeduction>>(0);
		builder.AddComponentParameter(1, "Items", (IEnumerable<CheckDeduction>)Deductions);
		builder.AddComponentParameter(2, "Bordered", false);
		builder.AddComponentParameter(3, "Outlined", false);
		builder.AddComponentParameter(4, "Elevation", 0);
		builder.AddComponentParameter(5, "Hover", true);
		builder.AddComponentParameter(6, "Loading", LoadingData);
		// MudDataGrid calls FilterFunc for every row on each render, so a change to _searchString
		// filters the rows without any further call.
		builder.AddComponentParameter(7, "QuickFilter", new Func<CheckDeduction, bool>(FilterFunc));
		builder.AddAttribute(8, "ToolBarContent", (RenderFragment)(toolbar =>
		{
			toolbar.OpenComponent<MudButton>(9);
			toolbar.AddComponentParameter(10, "Variant", Variant.Filled);
			toolbar.AddComponentParameter(11, "Color", Color.Primary);
			toolbar.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Add));
			toolbar.AddComponentParameter(13, "Size", Size.Small);
			toolbar.AddAttribute(14, "ChildContent", (RenderFragment)(content => content.AddContent(15, "Add Deduction")));
			toolbar.CloseComponent();

			toolbar.OpenComponent<MudSpacer>(17);
			toolbar.CloseComponent();

			toolbar.OpenComponent<MudTextField<string>>(19);
			toolbar.AddComponentParameter(20, "Class", "mt-0 mb-6");
			toolbar.AddComponentParameter(21, "Immediate", true);
			toolbar.AddComponentParameter(22, "Placeholder", "Search by Deduction Id or Description");
			toolbar.AddComponentParameter(23, "Adornment", Adornment.Start);
			toolbar.AddComponentParameter(24, "AdornmentIcon", Icons.Material.Filled.Search);
			toolbar.AddComponentParameter(25, "IconSize", Size.Medium);
			toolbar.AddComponentParameter(26, "Clearable", true);
			// Clearing stores null rather than an empty string; FilterFunc treats both as "no
			// filter" through IsNullOrWhiteSpace.
			toolbar.AddComponentParameter(27, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _searchString = null));
			toolbar.AddComponentParameter(28, "Value", _searchString);
			// With Immediate set, every keystroke raises ValueChanged. The callback is bound to
			// this component, so the component re-renders and the grid applies the new quick
			// filter.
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
			columns.OpenComponent<TemplateColumn<CheckDeduction>>(40);
			columns.AddComponentParameter(41, "Title", "Effective Dates");
			columns.AddComponentParameter(42, "Sortable", (bool?)false);
			columns.AddComponentParameter(43, "ShowColumnOptions", (bool?)false);
			columns.AddComponentParameter(44, "ShowFilterIcon", (bool?)false);
			columns.AddAttribute(45, "CellTemplate", (RenderFragment<CellContext<CheckDeduction>>)(context => cell =>
			{
				// The start date uses an abbreviated month, two-digit day and four-digit year.
				// When the start is null, null content is added and nothing shows. The arrow and
				// end date are appended only when an end date exists.
				cell.AddContent(46, context.Item.EffectiveStart?.ToString("MMM dd, yyyy"));
				if (context.Item.EffectiveEnd.HasValue)
				{
					cell.OpenElement(47, "span");
					cell.AddContent(48, "→ ");
					cell.AddContent(49, context.Item.EffectiveEnd?.ToString("MMM dd, yyyy"));
					cell.CloseElement();
				}
			}));
			columns.CloseComponent();

			columns.OpenComponent<TemplateColumn<CheckDeduction>>(51);
			columns.AddComponentParameter(52, "Title", "Case #");
			columns.AddComponentParameter(53, "Sortable", (bool?)false);
			columns.AddComponentParameter(54, "ShowColumnOptions", (bool?)false);
			columns.AddComponentParameter(55, "ShowFilterIcon", (bool?)false);
			columns.AddAttribute(56, "CellTemplate", (RenderFragment<CellContext<CheckDeduction>>)(context => cell =>
			{
				// ChildSupport is dereferenced without a null check here and in the next two
				// columns.
				cell.AddContent(57, context.Item.ChildSupport.ExternalId);
			}));
			columns.CloseComponent();

			columns.OpenComponent<TemplateColumn<CheckDeduction>>(59);
			columns.AddComponentParameter(60, "Title", "FIPS Code");
			columns.AddComponentParameter(61, "Sortable", (bool?)false);
			columns.AddComponentParameter(62, "ShowColumnOptions", (bool?)false);
			columns.AddComponentParameter(63, "ShowFilterIcon", (bool?)false);
			columns.AddAttribute(64, "CellTemplate", (RenderFragment<CellContext<CheckDeduction>>)(context => cell =>
			{
				cell.AddContent(65, context.Item.ChildSupport.FipsCode);
			}));
			columns.CloseComponent();

			columns.OpenComponent<TemplateColumn<CheckDeduction>>(67);
			columns.AddComponentParameter(68, "Title", "Amount");
			columns.AddComponentParameter(69, "Sortable", (bool?)false);
			columns.AddComponentParameter(70, "ShowColumnOptions", (bool?)false);
			columns.AddComponentParameter(71, "ShowFilterIcon", (bool?)false);
			columns.AddAttribute(72, "CellTemplate", (RenderFragment<CellContext<CheckDeduction>>)(context => cell =>
			{
				// "C" formats with the current culture, so an amount of 150 shows as "$150.00"
				// under en-US. A null amount leaves the cell empty.
				cell.AddContent(73, context.Item.ChildSupport.Amount?.ToString("C"));
			}));
			columns.CloseComponent();

			columns.OpenComponent<TemplateColumn<CheckDeduction>>(75);
			columns.AddComponentParameter(76, "Title", "Description");
			columns.AddComponentParameter(77, "Sortable", (bool?)false);
			columns.AddComponentParameter(78, "ShowColumnOptions", (bool?)false);
			columns.AddComponentParameter(79, "ShowFilterIcon", (bool?)false);
			columns.AddAttribute(80, "CellTemplate", (RenderFragment<CellContext<CheckDeduction>>)(context => cell =>
			{
				cell.AddContent(81, context.Item.Description);
			}));
			columns.CloseComponent();

			// This untitled column only holds the per-row action button, aligned to the right of
			// the cell.
			columns.OpenComponent<TemplateColumn<CheckDeduction>>(83);
			columns.AddComponentParameter(84, "CellClass", "d-flex align-center justify-end gap-5");
			columns.AddComponentParameter(85, "ShowColumnOptions", (bool?)false);
			columns.AddComponentParameter(86, "ShowFilterIcon", (bool?)false);
			columns.AddComponentParameter(87, "Sortable", (bool?)false);
			columns.AddAttribute(88, "CellTemplate", (RenderFragment<CellContext<CheckDeduction>>)(context => cell =>
			{
				cell.OpenComponent<MudTooltip>(89);
				cell.AddComponentParameter(90, "Text", "View Details");
				cell.AddAttribute(91, "ChildContent", (RenderFragment)(content =>
				{
					content.OpenComponent<MudFab>(92);
					content.AddComponentParameter(93, "Class", "ml-auto");
					content.AddComponentParameter(94, "StartIcon", Icons.Material.Filled.Search);
					content.AddComponentParameter(95, "Size", Size.Small);
					content.AddComponentParameter(96, "Color", Color.Info);
					// The lambda captures this row's context.Item, so each button opens the view
					// drawer for its own deduction.
					content.AddComponentParameter(97, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => View(context.Item)));
					content.CloseComponent();
				}));
				cell.CloseComponent();
			}));
			columns.CloseComponent();
		}));
		builder.AddAttribute(98, "PagerContent", (RenderFragment)(pager =>
		{
			// The pager is rendered only when the list exists and has at least one item, so an
			// unloaded or empty list shows no pager.
			if (Employee.ChildSupportDeductions?.Any() ?? false)
			{
				pager.OpenComponent<MudDataGridPager<CheckDeduction>>(99);
				pager.CloseComponent();
			}
		}));
		builder.CloseComponent();

		// The block appears beneath the grid only when nothing is loading and the list is null or
		// empty. A non-null empty list shows "No Deductions Found", while null shows "Deductions
		// Not Loaded" with a Fetch button that runs RefreshData.
		if ((Employee.ChildSupportDeductions is null || !Employee.ChildSupportDeductions.Any()) && !LoadingData)
		{
			builder.OpenElement(100, "div");
			builder.AddAttribute(101, "class", "d-flex flex-column py-6");
			if (Employee.ChildSupportDeductions is not null)
			{
				builder.OpenComponent<MudText>(102);
				builder.AddComponentParameter(103, "Class", "mx-auto");
				builder.AddComponentParameter(104, "Typo", Typo.h6);
				builder.AddAttribute(105, "ChildContent", (RenderFragment)(content => content.AddContent(106, "No Deductions Found")));
				builder.CloseComponent();
			}
			else
			{
				builder.OpenComponent<MudText>(107);
				builder.AddComponentParameter(108, "Class", "mb-3 mx-auto");
				builder.AddComponentParameter(109, "Typo", Typo.h6);
				builder.AddAttribute(110, "ChildContent", (RenderFragment)(content => content.AddContent(111, "Deductions Not Loaded")));
				builder.CloseComponent();

				builder.OpenComponent<MudButton>(112);
				builder.AddComponentParameter(113, "Class", "mx-auto");
				builder.AddComponentParameter(114, "Color", Color.Primary);
				builder.AddComponentParameter(115, "Variant", Variant.Outlined);
				builder.AddComponentParameter(116, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
				builder.AddAttribute(117, "ChildContent", (RenderFragment)(content => content.AddContent(118, "Fetch Deductions")));
				builder.CloseComponent();
			}
			builder.CloseElement();
		}

		// The add drawer receives the employee as a parameter. The view drawer gets no parameters
		// and receives its deduction through OpenDrawer instead.
		builder.OpenComponent<AddChildSupportDeductionDrawer>(119);
		builder.AddComponentParameter(120, "Employee", Employee);
		builder.AddComponentReferenceCapture(121, value => _addChildSupportDeductionDrawer = (AddChildSupportDeductionDrawer)value);
		builder.CloseComponent();

		builder.OpenComponent<ViewChildSupportDeductionDrawer>(123);
		builder.AddComponentReferenceCapture(124, value => _viewChildSupportDeductionDrawer = (ViewChildSupportDeductionDrawer)value);
		builder.CloseComponent();
	}

	/// <summary>
	/// The fetch runs only when the list is null. An empty list counts as already loaded, so no
	/// query runs for it.
	/// </summary>
	protected override async Task OnInitializedAsync()
	{
		if (Employee.ChildSupportDeductions is null)
			await RefreshData();

		await base.OnInitializedAsync();
	}
	
	/// <summary>
	/// Because this runs as an awaited event callback or during initialization, Blazor renders once
	/// at the first incomplete await, showing the spinner, and again when the task finishes with
	/// LoadingData false.
	/// </summary>
	private async Task RefreshData()
	{
		LoadingData = true;
	    
		await DeductionQueries.GetAllByEmployee(Employee.PublicId, false, true);
	    
		LoadingData = false;
	}
	
	private async Task Add()
	{
		// This relies on the captured drawer reference. That reference exists by the time the
		// toolbar button can be clicked, since the button appears only after a render.
		await _addChildSupportDeductionDrawer.OpenDrawer();
	}
	
	private async Task View(CheckDeduction deduction)
	{
		await _viewChildSupportDeductionDrawer.OpenDrawer(deduction);
	}
	
	/// <summary>
	/// Starts empty, which lets every row through until the user types.
	/// </summary>
	private string _searchString = "";
	/// <summary>
	/// A blank search keeps every row. Otherwise a row matches if its Description contains the text
	/// or its Id starts with it, ignoring case in both tests. For example, "ab" matches a
	/// description "Tab fee" and an Id "AB12", but not an Id "xab".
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
