/*
 * Shows a grid of contractors read from a Fluxor store. On init it loads them through the query
 * service when the store has no list or some entry lacks onboarding details. Search text filters
 * rows, and row actions open add or view drawers.
 */
#pragma warning disable BL0007 // Component parameters should be auto properties

using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Contractor;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Contractor.DataGrids;

public partial class ContractorsDataGrid : FluxorComponent
{
	[Inject]
	public required IState<ContractorState> ContractorState { get; set; }
	[Inject]
	public required ContractorQueries ContractorQueries { get; set; }


	[Parameter]
	public bool ShowSimpleView { get; set; }

	private bool LoadingData { get; set; }

	/// <summary>
	/// Falls back to an empty list so the grid can bind before any data arrives.
	/// </summary>
	private List<ContractorDto> Contractors => ContractorState.Value.Contractors ?? [];

	private string _searchString = "";
	/// <summary>
	/// Set through a component reference during rendering, so Add and View depend on a completed
	/// render.
	/// </summary>
	private RazorLib.Contractor.Drawers.AddContractorDrawer _addContractorContractorDrawer = null!;
	private RazorLib.Contractor.Drawers.ViewContractorDrawer _viewContractorContractorDrawer = null!;

	protected override async Task OnInitializedAsync()
	{
		// Entries whose Details or Onboard is null count as partially loaded, so they trigger a
		// full reload.
		if (ContractorState.Value.Contractors is null || ContractorState.Value.Contractors.Any(x => x.Details?.Onboard is null))
		{
			await RefreshData();
		}

		await base.OnInitializedAsync();
	}

	private async Task RefreshData()
	{
		LoadingData = true;
		await ContractorQueries.GetAll();
		LoadingData = false;
	}

	private void Add()
	{
		_addContractorContractorDrawer.OpenDrawer();
	}

	private void View(ContractorDto contractor)
	{
		_viewContractorContractorDrawer.OpenDrawer(contractor);
	}

	private bool FilterFunc(ContractorDto contractor)
	{
		// Empty or whitespace-only search text shows every row.
		if (string.IsNullOrWhiteSpace(_searchString))
			return true;
		if (contractor.FullName.Contains(_searchString, StringComparison.OrdinalIgnoreCase))
			return true;
		if (contractor.Email.Contains(_searchString, StringComparison.OrdinalIgnoreCase))
			return true;
		// Matches only from the start of the ID text, unlike the substring checks for name and
		// email.
		if (contractor.PublicId.ToString().StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
			return true;
		return false;
	}

}
