/*
 * Shows four benefit counts as cards in a responsive grid, reading them from two injected Fluxor
 * states. Each count is recomputed from current state on every render, and FluxorComponent
 * re-renders when those states change. The render tree is built by hand, with each card in its own
 * region.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyBenefitCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeBenefitCase;
using PRIVETEC.Shared.RazorLib.Shared.Analytics;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Benefit.Components;

public class BenefitsDataCards : FluxorComponent
{
	[Inject] public IState<CompanyBenefitState> CompanyBenefitState { get; set; } = default!;
	[Inject] public IState<EmployeeBenefitState> EmployeeBenefitState { get; set; } = default!;
	public int CompanyBenefits => CompanyBenefitState.Value.CompanyBenefits?.Count ?? 0;
	public int EmployeeBenefits => EmployeeBenefitState.Value.EmployeeBenefits?.Count ?? 0;
	/// <summary>
	/// Counts benefits in effect today. A null start drops the record, because the lifted
	/// comparison yields false, while a null end counts as open-ended.
	/// </summary>
	public int ActiveBenefits => EmployeeBenefitState.Value.EmployeeBenefits?
		.Where(x => x.EffectiveStart?.Date <= DateTime.Today.Date)
		.Where(x => x.EffectiveEnd?.Date >= DateTime.Today.Date || x.EffectiveEnd is null)
		.Count() ?? 0;
	/// <summary>
	/// Two records count as one when their Employee values are equal under that type's equality.
	/// </summary>
	public int EmployeesWithBenefits => EmployeeBenefitState.Value.EmployeeBenefits?
		.DistinctBy(x => x.Employee)
		.Count() ?? 0;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudGrid>(0);
		builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
		{
			AddCard(grid, 2, "Company Benefits", CompanyBenefits);
			grid.AddMarkupContent(3, "\n    ");
			AddCard(grid, 4, "Employee Benefits", EmployeeBenefits);
			grid.AddMarkupContent(5, "\n    ");
			AddCard(grid, 6, "Active Benefits", ActiveBenefits);
			grid.AddMarkupContent(7, "\n    ");
			AddCard(grid, 8, "Employees w/Benefits", EmployeesWithBenefits);
		}));
		builder.CloseComponent();
	}

	private static void AddCard(RenderTreeBuilder builder, int sequence, string title, int data)
	{
		// The region restarts sequence numbers, so each card's inner 0–4 cannot clash with the
		// outer 2, 4, 6 and 8.
		builder.OpenRegion(sequence);
		builder.OpenComponent<MudItem>(0);
		// Out of 12 grid columns, a card takes 3 on medium screens (four per row), 6 on small and
		// 12 on extra-small.
		builder.AddComponentParameter(1, "md", 3);
		builder.AddComponentParameter(2, "sm", 6);
		builder.AddComponentParameter(3, "xs", 12);
		builder.AddAttribute(4, "ChildContent", (RenderFragment)(item =>
		{
			item.OpenComponent<DataCard>(0);
			item.AddComponentParameter(1, "Title", title);
			item.AddComponentParameter(2, "Data", data.ToString());
			item.CloseComponent();
		}));
		builder.CloseComponent();
		builder.CloseRegion();
	}
}
