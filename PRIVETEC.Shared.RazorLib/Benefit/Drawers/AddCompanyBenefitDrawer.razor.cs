/*
 * Shows a drawer for creating one company benefit. The nullable draft Benefit doubles as the open
 * state: opening creates a draft tied to the selected business's company id, and closing throws it
 * away. The form inside edits the draft and calls Create, which submits it through
 * CompanyBenefitCommands and closes the drawer only on success. A loading overlay is shown while
 * that call runs.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Benefit;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Benefit;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyBenefitCase;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.RazorLib.Benefit.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Benefit.Drawers;

public class AddCompanyBenefitDrawer: FluxorComponent
{
	[Inject]
	public IState<BusinessState> BusinessState {  get; set; }
	[Inject]
	public IState<CompanyBenefitState> CompanyBenefitState { get; set; }
	[Inject]
	public CompanyBenefitCommands CompanyBenefitCommands { get; set; }

	private CheckCompanyBenefit?		  Benefit	  { get; set; }
	private bool						  LoadOverlay { get; set; }
	/// <summary>
	/// Setting true always builds a fresh draft, so reopening never shows earlier input; the
	/// company id is null when no business is selected.
	/// </summary>
	private bool						  IsOpen	  { 
		get => this.Benefit is not null;
		set => this.Benefit = value ? new(BusinessState.Value.SelectedBusiness?.CheckCompanyId) : null;
	}

	/// <summary>
	/// StateHasChanged is needed because this method is called from outside the component, where
	/// Blazor does not re-render on its own.
	/// </summary>
	public void OpenDrawer(){
		this.IsOpen = true;
		this.StateHasChanged();
	}

	private async Task Create() {
		if (this.Benefit == null)
			return;

		this.LoadOverlay = true;
		// On failure the draft stays, so the drawer remains open and the form keeps what the user
		// entered.
		if ((await CompanyBenefitCommands.Add(this.Benefit))
			.Succeeded)
			this.IsOpen = false;

		this.LoadOverlay = false;
	}

	/// <summary>
	/// Sequence numbers are literal constants so Blazor's diff can match frames between renders;
	/// keep them unique and fixed when adding elements.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder) {
		builder.OpenComponent<Drawer>(0);
		builder.AddComponentParameter(1, "Open", this.IsOpen);
		// The drawer reports closing through this callback, which sets IsOpen false and so
		// discards the draft.
		builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => { this.IsOpen = value; }));
		builder.AddAttribute(3, "HeaderContent", (RenderFragment)(header => {
			header.OpenElement(4, "div");
			header.AddAttribute(5, "class", "d-flex align-center gap-3 w-100");
			header.OpenComponent<MudText>(6);
			header.AddComponentParameter(7, "Class", "fw-bold");
			header.AddComponentParameter(8, "Typo", Typo.h5);
			header.AddAttribute(9, "ChildContent", (RenderFragment)(text => text.AddContent(10, "Add Company Benefit")));
			header.CloseComponent();
			header.CloseElement();
		}));
		builder.AddAttribute(11, "DrawerContent", (RenderFragment)(content => {
			content.OpenElement(12, "div");
			content.AddAttribute(13, "class", "d-flex flex-column h-100");
			if (this.Benefit is not null) {
				content.OpenComponent<CompanyBenefitForm>(14);
				content.AddComponentParameter(15, "Benefit", this.Benefit);
				content.AddComponentParameter(16, "OnSubmitAsync", (Func<Task>)this.Create);
				content.AddComponentParameter(17, "ButtonText", "Add Benefit");
				content.CloseComponent();
			}
			content.CloseElement();
		}));
		builder.CloseComponent();
		builder.AddMarkupContent(18, "\n\n");
		builder.OpenComponent<LoadingOverlay>(19);
		builder.AddComponentParameter(20, "Loading", this.LoadOverlay);
		builder.CloseComponent();
	}
}
