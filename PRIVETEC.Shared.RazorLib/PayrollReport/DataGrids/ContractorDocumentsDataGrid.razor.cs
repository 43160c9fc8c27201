/*
 * Shows one year of contractor tax documents in a MudBlazor data grid, with a year picker, a
 * quick-search box, a refresh button and a per-row PDF download. The rows are never copied into
 * the component: the grid reads them from the Fluxor DocumentState on every render, while
 * DocumentQueries is only called to request the list or a PDF. On first load an existing list in
 * the state is reused, and only a null list triggers a fetch. The whole view is built by hand in
 * BuildRenderTree, including the empty or not-loaded messages below the grid and an overlay shown
 * during downloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Document;
using PRIVETEC.Shared.Client.Store.Store.Payroll.DocumentCase;
using PRIVETEC.Shared.DTOs.Check.Document;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;


namespace PRIVETEC.Shared.RazorLib.PayrollReport.DataGrids;

/// <summary>
/// Deriving from FluxorComponent makes the component re-render when the injected IState changes,
/// which is how rows appear after a query completes.
/// </summary>
public class ContractorDocumentsDataGrid : FluxorComponent
{
	[Inject]
	public DocumentQueries DocumentQueries { get; set; } = null!;

	[Inject]
	public IState<DocumentState> DocumentState { get; set; } = null!;

	/// <summary>
	/// A null list is passed to the grid as an empty one, so the grid always has a sequence; code
	/// that must tell "not loaded" from "empty" reads the state directly instead.
	/// </summary>
	private List<CheckContractorTaxDocument> ContractorTaxDocuments => DocumentState.Value.ContractorTaxDocuments ?? [];
	
	/// <summary>
	/// Only the year part is used. It starts at today so the first fetch targets the current year,
	/// and it can become null through the picker, in which case a null year is sent.
	/// </summary>
	DateTime? SelectedYear { get; set; } = DateTime.Today;
	
	/// <summary>
	/// Drives the grid's own loading indicator and hides the empty-state block while a fetch is
	/// running.
	/// </summary>
	public bool LoadingData { get; set; }
	/// <summary>
	/// Drives the full LoadingOverlay and is set only around PDF downloads.
	/// </summary>
	public bool LoadOverlay { get; set; }

	/// <summary>
	/// Starts empty and is set to null by the clear button; FilterFunc treats both the same way.
	/// </summary>
	private string _searchString = "";

	protected override async Task OnInitializedAsync()
	{
		// Runs before the base call so that state reuse or the fetch is decided before the first
		// render completes.
		await LoadData();
		await base.OnInitializedAsync();
	}
	
	/// <summary>
	/// A null list means nothing was loaded yet, so data is fetched. A non-empty list is reused
	/// without a call. An empty list is also reused, but the picker keeps today's year, because
	/// there is no row to read a year from.
	/// </summary>
	public async Task LoadData()
	{
		if (DocumentState.Value.ContractorTaxDocuments == null)
		{
			await RefreshData();
		}
		else if (DocumentState.Value.ContractorTaxDocuments.Count > 0)
		{
			// The picker shows the year of the reused list so the year and the rows agree.
			SelectedYear = new DateTime(DocumentState.Value.ContractorTaxDocuments[0].Year, 1, 1);
		}
	}
	
	/// <summary>
	/// LoadingData is raised before the await and lowered after it, so the grid shows its spinner
	/// for the whole request. For example, a picker date of 2023-01-01 sends 2023 as the year.
	/// </summary>
	public async Task RefreshData()
	{
		LoadingData = true;
		await DocumentQueries.ContractorTaxDocuments(SelectedYear?.Year, false, true);
		LoadingData = false;
	}

	/// <summary>
	/// Mirrors RefreshData but toggles LoadOverlay, blocking the page rather than only the grid
	/// while the PDF is requested.
	/// </summary>
	public async Task Download(CheckContractorTaxDocument document)
	{
		LoadOverlay = true;
		await DocumentQueries.ContractorTaxDocumentPdf(document, false);
		LoadOverlay = false;
	}
	
	/// <summary>
	/// Applied by the grid as its quick filter. A blank search keeps every row. Otherwise a row
	/// matches if the label, the year as text or the contractor name contains the text, ignoring
	/// case. For example, "202" matches all years 2020 to 2029. A row without ContractorDetails can
	/// only match through its label or year.
	/// </summary>
	private bool FilterFunc(CheckContractorTaxDocument document)
	{
		if (string.IsNullOrWhiteSpace(_searchString))
			return true;
		if (document.Label.Contains(_searchString, StringComparison.OrdinalIgnoreCase))
			return true;
		if (document.Year.ToString().Contains(_searchString, StringComparison.OrdinalIgnoreCase))
			return true;
		if (document.ContractorDetails?.Name.Contains(_searchString, StringComparison.OrdinalIgnoreCase) ?? false)
			return true;
		return false;
	}

	/// <summary>
	/// Sequence numbers are fixed constants per position, as the Blazor diff requires; they must
	/// stay unique and stable when elements are added.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudDataGrid<CheckContractorTaxDocument>>(0);
		// The cast gives the Items parameter the IEnumerable type the grid expects instead of
		// List.
		builder.AddComponentParameter(1, "Items", (IEnumerable<CheckContractorTaxDocument>)ContractorTaxDocuments);
		builder.AddComponentParameter(2, "Bordered", false);
		builder.AddComponentParameter(3, "Outlined", false);
		builder.AddComponentParameter(4, "Elevation", 0);
		builder.AddComponentParameter(5, "Hover", true);
		builder.AddComponentParameter(6, "Dense", true);
		builder.AddComponentParameter(7, "Loading", LoadingData);
		builder.AddComponentParameter(8, "QuickFilter", new Func<CheckContractorTaxDocument, bool>(FilterFunc));
		builder.AddAttribute(9, "ToolBarContent", new RenderFragment(toolbar =>
		{
			toolbar.OpenElement(10, "div");
			toolbar.OpenComponent<MudDatePicker>(11);
			toolbar.AddComponentParameter(12, "Label", "Document Year");
			toolbar.AddComponentParameter(13, "Variant", Variant.Outlined);
			toolbar.AddComponentParameter(14, "Margin", Margin.Dense);
			// FixDay and FixMonth pin every picked date to 1 January, so SelectedYear always holds
			// the first day of a year.
			toolbar.AddComponentParameter(15, "FixDay", (int?)1);
			toolbar.AddComponentParameter(16, "FixMonth", (int?)1);
			toolbar.AddComponentParameter(17, "PickerVariant", PickerVariant.Dialog);
			toolbar.AddComponentParameter(18, "DateFormat", "yyyy");
			toolbar.AddComponentParameter(19, "OpenTo", OpenTo.Month);
			// A refetch runs each time the picker dialog closes, even if the year did not change.
			toolbar.AddComponentParameter(20, "PickerClosed", EventCallback.Factory.Create(this, RefreshData));
			// Caps the selectable year at the current one.
			toolbar.AddComponentParameter(21, "MaxDate", (DateTime?)new DateTime(DateTime.Today.Year, 1, 1));
			toolbar.AddComponentParameter(22, "Date", SelectedYear);
			// Only stores the value; the fetch waits for PickerClosed.
			toolbar.AddComponentParameter(23, "DateChanged", EventCallback.Factory.Create<DateTime?>(this, (DateTime? value) => { SelectedYear = value; }));
			toolbar.CloseComponent();
			toolbar.CloseElement();

			toolbar.OpenComponent<MudSpacer>(25);
			toolbar.CloseComponent();

			toolbar.OpenComponent<MudTextField<string>>(27);
			toolbar.AddComponentParameter(28, "Class", "mt-0 mb-6");
			// Immediate pushes each keystroke through ValueChanged, so the quick filter re-runs as
			// the user types; the filter also checks contractor names despite the placeholder
			// text.
			toolbar.AddComponentParameter(29, "Immediate", true);
			toolbar.AddComponentParameter(30, "Placeholder", "Search by document name or year");
			toolbar.AddComponentParameter(31, "Adornment", Adornment.Start);
			toolbar.AddComponentParameter(32, "AdornmentIcon", Icons.Material.Filled.Search);
			toolbar.AddComponentParameter(33, "AdornmentColor", Color.Info);
			toolbar.AddComponentParameter(34, "IconSize", Size.Medium);
			toolbar.AddComponentParameter(35, "Clearable", true);
			// Sets the search to null rather than empty; FilterFunc's IsNullOrWhiteSpace check
			// keeps all rows visible.
			toolbar.AddComponentParameter(36, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { _searchString = null!; }));
			toolbar.AddComponentParameter(37, "Value", _searchString);
			toolbar.AddComponentParameter(38, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { _searchString = value; }));
			toolbar.CloseComponent();

			toolbar.OpenComponent<MudTooltip>(40);
			toolbar.AddComponentParameter(41, "Text", "Refresh the data in the table");
			toolbar.AddComponentParameter(42, "Placement", Placement.Top);
			toolbar.AddAttribute(43, "ChildContent", new RenderFragment(tooltip =>
			{
				tooltip.OpenComponent<MudIconButton>(44);
				tooltip.AddComponentParameter(45, "Class", "ml-3");
				tooltip.AddComponentParameter(46, "Icon", Icons.Material.Filled.Refresh);
				tooltip.AddComponentParameter(47, "Color", Color.Info);
				// Same call as the year picker, reusing the current SelectedYear.
				tooltip.AddComponentParameter(48, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
				tooltip.CloseComponent();
			}));
			toolbar.CloseComponent();
		}));
		builder.AddAttribute(49, "Columns", new RenderFragment(columns =>
		{
			columns.OpenComponent<TemplateColumn<CheckContractorTaxDocument>>(50);
			columns.AddComponentParameter(51, "Title", "Contractor");
			// Contractor is the only sortable column.
			columns.AddComponentParameter(52, "Sortable", (bool?)true);
			columns.AddComponentParameter(53, "ShowColumnOptions", (bool?)false);
			columns.AddComponentParameter(54, "ShowFilterIcon", (bool?)false);
			columns.AddAttribute(55, "CellTemplate", new RenderFragment<CellContext<CheckContractorTaxDocument>>(context => cell =>
			{
				// Null-safe, so a row without contractor details shows an empty cell.
				cell.AddContent(56, context.Item.ContractorDetails?.Name);
			}));
			columns.CloseComponent();

			columns.OpenComponent<TemplateColumn<CheckContractorTaxDocument>>(58);
			columns.AddComponentParameter(59, "Title", "Label");
			columns.AddComponentParameter(60, "Sortable", (bool?)false);
			columns.AddComponentParameter(61, "ShowColumnOptions", (bool?)false);
			columns.AddComponentParameter(62, "ShowFilterIcon", (bool?)false);
			columns.AddAttribute(63, "CellTemplate", new RenderFragment<CellContext<CheckContractorTaxDocument>>(context => cell =>
			{
				cell.AddContent(64, context.Item.Label);
			}));
			columns.CloseComponent();

			columns.OpenComponent<TemplateColumn<CheckContractorTaxDocument>>(66);
			columns.AddComponentParameter(67, "Title", "Jurisdiction");
			columns.AddComponentParameter(68, "Sortable", (bool?)false);
			columns.AddComponentParameter(69, "ShowColumnOptions", (bool?)false);
			columns.AddComponentParameter(70, "ShowFilterIcon", (bool?)false);
			columns.AddAttribute(71, "CellTemplate", new RenderFragment<CellContext<CheckContractorTaxDocument>>(context => cell =>
			{
				cell.AddContent(72, context.Item.Jurisdiction);
			}));
			columns.CloseComponent();

			columns.OpenComponent<TemplateColumn<CheckContractorTaxDocument>>(74);
			columns.AddComponentParameter(75, "Title", "Category");
			columns.AddComponentParameter(76, "Sortable", (bool?)false);
			columns.AddComponentParameter(77, "ShowColumnOptions", (bool?)false);
			columns.AddComponentParameter(78, "ShowFilterIcon", (bool?)false);
			columns.AddAttribute(79, "CellTemplate", new RenderFragment<CellContext<CheckContractorTaxDocument>>(context => cell =>
			{
				cell.AddContent(80, context.Item.Category.Description());
			}));
			columns.CloseComponent();

			columns.OpenComponent<TemplateColumn<CheckContractorTaxDocument>>(82);
			columns.AddComponentParameter(83, "Title", "Year");
			columns.AddComponentParameter(84, "Sortable", (bool?)false);
			columns.AddComponentParameter(85, "ShowColumnOptions", (bool?)false);
			columns.AddComponentParameter(86, "ShowFilterIcon", (bool?)false);
			columns.AddAttribute(87, "CellTemplate", new RenderFragment<CellContext<CheckContractorTaxDocument>>(context => cell =>
			{
				cell.AddContent(88, context.Item.Year);
			}));
			columns.CloseComponent();

			columns.OpenComponent<TemplateColumn<CheckContractorTaxDocument>>(90);
			columns.AddComponentParameter(91, "Title", "Filed On");
			columns.AddComponentParameter(92, "Sortable", (bool?)false);
			columns.AddComponentParameter(93, "ShowColumnOptions", (bool?)false);
			columns.AddComponentParameter(94, "ShowFilterIcon", (bool?)false);
			columns.AddAttribute(95, "CellTemplate", new RenderFragment<CellContext<CheckContractorTaxDocument>>(context => cell =>
			{
				// Formats like "Mar 05, 2024"; month names follow the current culture.
				cell.AddContent(96, context.Item.FiledOn.ToString("MMM dd, yyyy"));
			}));
			columns.CloseComponent();

			columns.OpenComponent<TemplateColumn<CheckContractorTaxDocument>>(98);
			columns.AddComponentParameter(99, "CellClass", "d-flex align-center justify-end gap-3");
			columns.AddComponentParameter(100, "ShowColumnOptions", (bool?)false);
			columns.AddComponentParameter(101, "ShowFilterIcon", (bool?)false);
			columns.AddComponentParameter(102, "Sortable", (bool?)false);
			columns.AddAttribute(103, "CellTemplate", new RenderFragment<CellContext<CheckContractorTaxDocument>>(context => cell =>
			{
				cell.OpenComponent<MudTooltip>(104);
				cell.AddComponentParameter(105, "Text", "Download");
				cell.AddAttribute(106, "ChildContent", new RenderFragment(tooltip =>
				{
					tooltip.OpenComponent<MudFab>(107);
					tooltip.AddComponentParameter(108, "StartIcon", Icons.Material.Filled.Download);
					tooltip.AddComponentParameter(109, "Size", Size.Small);
					tooltip.AddComponentParameter(110, "Color", Color.Primary);
					// Each row's lambda captures its own item, so the button downloads that row's
					// document.
					tooltip.AddComponentParameter(111, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Download(context.Item)));
					tooltip.AddComponentParameter(112, "Class", "ml-auto");
					tooltip.CloseComponent();
				}));
				cell.CloseComponent();
			}));
			columns.CloseComponent();
		}));
		builder.AddAttribute(113, "PagerContent", new RenderFragment(pager =>
		{
			// The pager is omitted when the list is null or empty.
			if (DocumentState.Value.ContractorTaxDocuments?.Any() ?? false)
			{
				pager.OpenComponent<MudDataGridPager<CheckContractorTaxDocument>>(114);
				pager.CloseComponent();
			}
		}));
		builder.CloseComponent();

		var documents = DocumentState.Value.ContractorTaxDocuments;
		// The message block appears only when there are no rows and no fetch is running. A null
		// list shows "Documents Not Loaded" with a fetch button, and an empty list shows "No
		// Documents Found".
		if ((documents == null || !documents.Any()) && !LoadingData)
		{
			builder.OpenElement(115, "div");
			builder.AddAttribute(116, "class", "d-flex flex-column py-6");
			if (DocumentState.Value.ContractorTaxDocuments != null)
			{
				builder.OpenComponent<MudText>(117);
				builder.AddComponentParameter(118, "Class", "mx-auto");
				builder.AddComponentParameter(119, "Typo", Typo.h6);
				builder.AddAttribute(120, "ChildContent", new RenderFragment(text =>
				{
					text.AddContent(121, "No Documents Found");
				}));
				builder.CloseComponent();
			}
			else
			{
				builder.OpenComponent<MudText>(122);
				builder.AddComponentParameter(123, "Class", "mb-3 mx-auto");
				builder.AddComponentParameter(124, "Typo", Typo.h6);
				builder.AddAttribute(125, "ChildContent", new RenderFragment(text =>
				{
					text.AddContent(126, "Documents Not Loaded");
				}));
				builder.CloseComponent();

				builder.OpenComponent<MudButton>(127);
				builder.AddComponentParameter(128, "Class", "mx-auto");
				builder.AddComponentParameter(129, "Color", Color.Primary);
				builder.AddComponentParameter(130, "Variant", Variant.Outlined);
				builder.AddComponentParameter(131, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
				builder.AddAttribute(132, "ChildContent", new RenderFragment(text =>
				{
					text.AddContent(133, "Fetch Documents");
				}));
				builder.CloseComponent();
			}
			builder.CloseElement();
		}

		// Rendered last so it sits after the grid and message block; it is controlled only by
		// LoadOverlay.
		builder.OpenComponent<LoadingOverlay>(134);
		builder.AddComponentParameter(135, "Loading", LoadOverlay);
		builder.CloseComponent();
	}
}
