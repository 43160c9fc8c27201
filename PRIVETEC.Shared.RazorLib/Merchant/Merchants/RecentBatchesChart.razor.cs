/*
 * Plots recent batch amounts per payment day as an area chart, shown only inside an authorization
 * view for the ViewMerchantReports role. Batches come from the Fluxor RecentBatchesState, which
 * RecentBatchesTable also reads. OnInitializedAsync fetches only while that list is null, and
 * LoadData calls IElavonBatchService.GetAll with the request stored in state, then dispatches
 * UpdateBatchesAction with the result. As a FluxorComponent it also rerenders when that state
 * changes, so a load started by the table redraws this chart too.
 */
using PRIVETEC.Shared.Client.Merchant.ElavonBatch;
using PRIVETEC.Shared.Client.Store.Store.Merchant.RecentBatchesCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.RecentBatchesCase.Actions;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Merchant.Batch;
using PRIVETEC.Shared.RazorLib.Controls;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Merchants;

public class RecentBatchesChart : FluxorComponent
{
	/// <summary>
	/// While true, RenderChart swaps the chart for a medium loading indicator, so the chart is
	/// rebuilt from the fresh batches after each load.
	/// </summary>
	private bool LoadingData { get; set; }

	[Inject] private IState<RecentBatchesState> RecentBatchesState { get; set; }
	[Inject] private IElavonBatchService ElavonBatchService { get; set; }

	[Inject] private IDispatcher Dispatcher { get; set; }

	/// <summary>
	/// Falls back to an empty list so the series never receives null before the first load
	/// finishes.
	/// </summary>
	private List<BatchModel> Batches => RecentBatchesState.Value.Batches ?? new List<BatchModel>();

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
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "d-flex align-center gap-2");
		builder.OpenComponent<MudText>(2);
		builder.AddComponentParameter(3, "Typo", Typo.h6);
		builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Recent Batches")));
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

		builder.OpenComponent<AuthorizationView<AuthRole>>(11);
		builder.AddComponentParameter(12, "Role", AuthRole.ViewMerchantReports);
		builder.AddComponentParameter(13, "AuthorizedContent", (RenderFragment)RenderChart);
		builder.CloseComponent();
	}

	private void RenderChart(RenderTreeBuilder builder)
	{
		if (!LoadingData)
		{
			builder.OpenComponent<ApexCharts.ApexChart<BatchModel>>(0);
			builder.AddComponentParameter(1, "ChildContent", (RenderFragment)RenderSeries);
			builder.CloseComponent();
			return;
		}

		builder.OpenComponent<PRIVETEC.Shared.RazorLib.Shared.Components.LoadingData>(2);
		builder.AddComponentParameter(3, "Size", (MudBlazor.Size?)MudBlazor.Size.Medium);
		builder.CloseComponent();
	}

	private void RenderSeries(RenderTreeBuilder builder)
	{
		builder.OpenComponent<ApexCharts.ApexPointSeries<BatchModel>>(0);
		builder.AddComponentParameter(1, "Items", (IEnumerable<BatchModel>)Batches);
		builder.AddComponentParameter(2, "Name", "Batch Amount");
		// Points are keyed by payment date formatted as month and day, so batches sharing that
		// label fall into one point; a batch without a PaymentDate gets a null label.
		builder.AddComponentParameter(3, "XValue", new Func<BatchModel, object>(x => x.PaymentDate?.ToString("MMM dd")));
		// Each point's height is the sum of its group's BatchAmount: batches of 100 and 50 on the
		// same day give one point of 150, and the nullable Sum skips null amounts.
		builder.AddComponentParameter(4, "YAggregate", new Func<IEnumerable<BatchModel>, decimal?>(x => x.Sum(y => y.BatchAmount)));
		builder.AddComponentParameter(5, "SeriesType", ApexCharts.SeriesType.Area);
		builder.CloseComponent();
	}

	protected override async Task OnInitializedAsync()
	{
		// Skips the fetch when the shared state already holds batches, for example after
		// RecentBatchesTable has loaded them.
		if (RecentBatchesState.Value.Batches is not null)
			return;
		await LoadData();
	}

	private async Task LoadData()
	{
		LoadingData = true;
		StateHasChanged();

		var req = RecentBatchesState.Value.BatchesRequest;
		var response = await ElavonBatchService.GetAll(req);
		Dispatcher.Dispatch(new UpdateBatchesAction(response.Data));

		LoadingData = false;
		StateHasChanged();
	}
}
