/*
 * Shows merchant accounts in a paper card: a title bar with a refresh button, a data grid with
 * address and MID columns, and a fetch control below it. The merchant list lives in the Fluxor
 * MerchantState, not in the component. OnInitializedAsync fetches only while that list is still
 * null. LoadData queries IMerchantService with the request held in state, dispatches
 * UpdateMerchantsAction with the result, and toggles LoadingData around the call. The refresh
 * button and the fetch control both receive LoadData as their callback, so every reload takes that
 * same path.
 */
using System.Linq.Expressions;
using PRIVETEC.Shared.Client.Merchant.Merchants;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantCase.Actions;
using PRIVETEC.Shared.Merchant.Merchants;
using PRIVETEC.Shared.RazorLib.Controls;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Merchants;

public class MerchantsTable : ComponentBase
{
	/// <summary>
	/// True only while LoadData awaits the service; it is passed as the loading flag to the refresh
	/// button, the grid and the fetch control, so all three reflect the same fetch.
	/// </summary>
	private bool LoadingData { get; set; }

	[Inject] private IMerchantService MerchantService { get; set; }
	[Inject] private IState<MerchantState> MerchantState { get; set; }
	[Inject] private IDispatcher Dispatcher { get; set; }

	/// <summary>
	/// Null means the state has not been loaded yet, and OnInitializedAsync relies on that to
	/// decide whether to fetch; Merchants swaps in an empty list so the grid and the pager check
	/// never see null.
	/// </summary>
	private List<MerchantDto>? StateMerchants => MerchantState.Value.Merchants;
	private List<MerchantDto> Merchants => StateMerchants ?? new List<MerchantDto>();

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Sequence numbers in each render method start at 0 and must stay fixed literals that
		// increase with source order, because Blazor diffs the render tree by them; renumber
		// carefully when inserting a component.
		builder.OpenComponent<MudPaper>(0);
		builder.AddComponentParameter(1, "Class", "pa-5");
		builder.AddComponentParameter(2, "Elevation", 8);
		builder.AddComponentParameter(3, "Height", "100%");
		builder.AddComponentParameter(4, "ChildContent", (RenderFragment)RenderPaperContent);
		builder.CloseComponent();
	}

	private void RenderPaperContent(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "d-flex align-center gap-2");
		builder.OpenComponent<MudText>(2);
		builder.AddComponentParameter(3, "Typo", Typo.h6);
		builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Merchant Accounts")));
		builder.CloseComponent();
		builder.OpenComponent<MudSpacer>(5);
		builder.CloseComponent();
		builder.OpenComponent<TableRefreshButton>(6);
		builder.AddComponentParameter(7, "RefreshData", (Func<Task>)LoadData);
		builder.AddComponentParameter(8, "Loading", LoadingData);
		builder.CloseComponent();
		builder.CloseElement();

		builder.OpenComponent<MudDivider>(9);
		builder.AddComponentParameter(10, "Class", "mt-1 mb-5");
		builder.CloseComponent();

		builder.OpenComponent<MudDataGrid<MerchantDto>>(11);
		builder.AddComponentParameter(12, "Items", (IEnumerable<MerchantDto>)Merchants);
		builder.AddComponentParameter(13, "Loading", LoadingData);
		builder.AddComponentParameter(14, "LoadingProgressColor", Color.Info);
		builder.AddComponentParameter(15, "SortMode", SortMode.Multiple);
		builder.AddComponentParameter(16, "Filterable", false);
		builder.AddComponentParameter(17, "Elevation", 0);
		builder.AddComponentParameter(18, "Bordered", false);
		builder.AddComponentParameter(19, "Outlined", false);
		builder.AddComponentParameter(20, "Hover", true);
		builder.AddComponentParameter(21, "Dense", false);
		builder.AddComponentParameter(22, "Columns", (RenderFragment)RenderColumns);
		builder.AddComponentParameter(23, "PagerContent", (RenderFragment)RenderPager);
		builder.CloseComponent();

		builder.OpenComponent<TableItemsFetchControl<MerchantDto>>(24);
		// Gets the nullable list rather than Merchants, so a never-loaded state stays
		// distinguishable from an empty result.
		builder.AddComponentParameter(25, "Items", StateMerchants);
		builder.AddComponentParameter(26, "RefreshData", (Func<Task>)LoadData);
		builder.AddComponentParameter(27, "IsLoading", LoadingData);
		builder.AddComponentParameter(28, "ItemsName", "Merchants");
		builder.CloseComponent();
	}

	private void RenderColumns(RenderTreeBuilder builder)
	{
		builder.OpenComponent<TemplateColumn<MerchantDto>>(0);
		builder.AddComponentParameter(1, "Title", "Address");
		builder.AddComponentParameter(2, "SortBy", new Func<MerchantDto, object>(x => x.Address.FullAddress));
		builder.AddComponentParameter(3, "Sortable", (bool?)false);
		builder.AddComponentParameter(4, "Filterable", (bool?)false);
		builder.AddComponentParameter(5, "Hideable", (bool?)true);
		builder.AddComponentParameter(6, "CellTemplate", (RenderFragment<CellContext<MerchantDto>>)RenderAddressCell);
		builder.CloseComponent();

		builder.OpenComponent<PropertyColumn<MerchantDto, string>>(7);
		builder.AddComponentParameter(8, "Title", "Merchant Id (MID)");
		builder.AddComponentParameter(9, "Property", (Expression<Func<MerchantDto, string>>)(x => x.Mid));
		builder.AddComponentParameter(10, "SortBy", new Func<MerchantDto, object>(x => x.Mid));
		builder.AddComponentParameter(11, "Sortable", (bool?)false);
		builder.AddComponentParameter(12, "Filterable", (bool?)false);
		builder.AddComponentParameter(13, "Hideable", (bool?)true);
		builder.CloseComponent();
	}

	/// <summary>
	/// Static because it needs only the row from the cell context; it writes AddressLine1 and
	/// AddressLine2 into separate divs so each appears on its own line.
	/// </summary>
	private static RenderFragment RenderAddressCell(CellContext<MerchantDto> context) => cell =>
	{
		cell.OpenElement(0, "div");
		cell.AddContent(1, context.Item.Address.AddressLine1);
		cell.CloseElement();
		cell.OpenElement(2, "div");
		cell.AddContent(3, context.Item.Address.AddressLine2);
		cell.CloseElement();
	};

	private void RenderPager(RenderTreeBuilder builder)
	{
		// The pager appears only above ten rows: 11 merchants render it, while 10 or fewer leave
		// the grid unpaged.
		if (Merchants.Count > 10)
		{
			builder.OpenComponent<MudDataGridPager<MerchantDto>>(0);
			builder.CloseComponent();
		}
	}

	protected override async Task OnInitializedAsync()
	{
		// A list already in state is reused instead of queried again.
		if (MerchantState.Value.Merchants is not null)
			return;
		await LoadData();
	}

	private async Task LoadData()
	{
		LoadingData = true;
		// Rerenders before the await so the grid and buttons show the loading flag while the query
		// runs; LoadData is handed out as a plain Func<Task>, so a call from a child component
		// does not rerender this one on its own.
		StateHasChanged();

		// The query comes from state, so whatever request the store holds decides which merchants
		// are returned; the response's Data is then dispatched as UpdateMerchantsAction for the
		// store to apply.
		var req = MerchantState.Value.QueryMerchantsRequest;
		var response = await MerchantService.Query(req);
		Dispatcher.Dispatch(new UpdateMerchantsAction(response.Data));

		LoadingData = false;
		// This component derives from ComponentBase and is not subscribed to MerchantState, so the
		// new list and the cleared flag are drawn only because of this call.
		StateHasChanged();
	}
}
