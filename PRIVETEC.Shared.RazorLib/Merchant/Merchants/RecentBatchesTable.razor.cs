/*
 * Lists recent batches in a dense data grid whose toolbar carries a title and a refresh button,
 * with a fetch control below the grid. It reads the same Fluxor RecentBatchesState as
 * RecentBatchesChart and loads it the same way. OnInitializedAsync fetches only while the list is
 * null, and LoadData calls IElavonBatchService.GetAll with the stored request, then dispatches
 * UpdateBatchesAction. Column layout is delegated to column components, which the grid renders in
 * the order RenderColumns opens them.
 */
using PRIVETEC.Shared.Client.Merchant.ElavonBatch;
using PRIVETEC.Shared.Client.Store.Store.Merchant.RecentBatchesCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.RecentBatchesCase.Actions;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Merchant.Batch;
using PRIVETEC.Shared.RazorLib.Controls;
using PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch.Columns;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Merchants;

public class RecentBatchesTable : FluxorComponent
{
	private bool LoadingData { get; set; }

	[Inject] private IState<RecentBatchesState> RecentBatchesState { get; set; }
	[Inject] private IElavonBatchService ElavonBatchService { get; set; }

	[Inject] private IDispatcher Dispatcher { get; set; }

	/// <summary>
	/// Null marks a never-loaded state: it gates the initial fetch and is passed unchanged to the
	/// fetch control, while Batches substitutes an empty list for the grid.
	/// </summary>
	private List<BatchModel>? StateBatches => RecentBatchesState.Value.Batches;
	private List<BatchModel> Batches => StateBatches ?? new List<BatchModel>();

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudPaper>(0);
		builder.AddComponentParameter(1, "Class", "pa-5");
		builder.AddComponentParameter(2, "Elevation", 8);
		builder.AddComponentParameter(3, "Height", "100%");
		builder.AddComponentParameter(4, "ChildContent", (RenderFragment)RenderPaperContent);
		builder.CloseComponent();
	}

	private void RenderPaperContent(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudDataGrid<BatchModel>>(0);
		builder.AddComponentParameter(1, "Items", (IEnumerable<BatchModel>)(Batches ?? new List<BatchModel>()));
		builder.AddComponentParameter(2, "LoadingProgressColor", Color.Info);
		builder.AddComponentParameter(3, "Loading", LoadingData);
		builder.AddComponentParameter(4, "Elevation", 0);
		builder.AddComponentParameter(5, "Bordered", false);
		builder.AddComponentParameter(6, "Outlined", false);
		builder.AddComponentParameter(7, "Hover", true);
		builder.AddComponentParameter(8, "Dense", true);
		builder.AddComponentParameter(9, "ToolBarContent", (RenderFragment)RenderToolBar);
		builder.AddComponentParameter(10, "Columns", (RenderFragment)RenderColumns);
		builder.CloseComponent();

		builder.OpenComponent<TableItemsFetchControl<BatchModel>>(11);
		builder.AddComponentParameter(12, "Items", StateBatches);
		builder.AddComponentParameter(13, "RefreshData", (Func<Task>)LoadData);
		builder.AddComponentParameter(14, "IsLoading", LoadingData);
		builder.AddComponentParameter(15, "ItemsName", "Recent Batches");
		builder.CloseComponent();
	}

	private void RenderToolBar(RenderTreeBuilder builder)
	{
		// The outer flex-grow-1 div lets the title row and divider stretch across the grid's
		// toolbar instead of shrinking to their content.
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "flex-grow-1");

		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "d-flex align-center gap-2");
		builder.OpenComponent<MudText>(4);
		builder.AddComponentParameter(5, "Typo", Typo.h6);
		builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Recent Batches")));
		builder.CloseComponent();
		builder.OpenComponent<MudSpacer>(7);
		builder.CloseComponent();
		builder.OpenComponent<TableRefreshButton>(8);
		builder.AddComponentParameter(9, "RefreshData", (Func<Task>)LoadData);
		builder.AddComponentParameter(10, "Loading", LoadingData);
		builder.CloseComponent();
		builder.CloseElement();

		builder.OpenComponent<MudDivider>(11);
		builder.AddComponentParameter(12, "Class", "mt-1 mb-5");
		builder.CloseComponent();

		builder.CloseElement();
	}

	/// <summary>
	/// Static because the columns take no data from this component; reordering these calls reorders
	/// the grid's columns, and the sequence numbers should follow the new order.
	/// </summary>
	private static void RenderColumns(RenderTreeBuilder builder)
	{
		builder.OpenComponent<SettlementDateColumn>(0);
		builder.CloseComponent();
		builder.OpenComponent<PaymentDateColumn>(1);
		builder.CloseComponent();
		builder.OpenComponent<MerchantColumn>(2);
		builder.CloseComponent();
		builder.OpenComponent<MerchantIdColumn>(3);
		builder.CloseComponent();
		builder.OpenComponent<AmountColumn>(4);
		builder.CloseComponent();
		builder.OpenComponent<RefundColumn>(5);
		builder.CloseComponent();
		builder.OpenComponent<ChargebackColumn>(6);
		builder.CloseComponent();
		builder.OpenComponent<ActionsColumn>(7);
		builder.CloseComponent();
	}

	protected override async Task OnInitializedAsync()
	{
		if (StateBatches is not null)
			return;
		await LoadData();
	}

	private async Task LoadData()
	{
		// Set and rendered before the await so the grid's progress bar and the refresh button show
		// during the fetch; LoadData reaches the refresh button and fetch control as a plain
		// Func<Task>, which does not rerender this component on its own.
		LoadingData = true;
		StateHasChanged();

		var req = RecentBatchesState.Value.BatchesRequest;
		var response = await ElavonBatchService.GetAll(req);
		// Dispatching updates the shared state, which also redraws RecentBatchesChart, since both
		// are Fluxor components over RecentBatchesState.
		Dispatcher.Dispatch(new UpdateBatchesAction(response.Data));

		LoadingData = false;
		StateHasChanged();
	}
}
