/*
 * Shows a contractor's active status as a clickable chip that, after confirmation, flips the
 * status through ContractorCommands.Update and writes the returned record back into the Fluxor
 * contractor state. A click calls ConfirmToggleActive, which passes ToggleActive to ConfirmDialog
 * as its submit action, so the update runs only once the user confirms. A loading overlay covers
 * the update while it runs, and both steps do nothing for a contractor with a termination date.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Contractor;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase.Actions;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using Fluxor;
using MudBlazor;
using PRIVETEC.Shared.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace PRIVETEC.Shared.RazorLib.Contractor.Components;

public class ContractorActiveChip : ComponentBase
{
	/// <summary>
	/// Shown when the contractor is currently active, so it describes the effect of switching to
	/// inactive; _inactiveMessage covers the reverse.
	/// </summary>
	private readonly string _activeMessage =
		"By setting the contractor's active status to 'Inactive', you will NOT be able to see " +
		"this contractor in future payrolls.";

	private readonly string _inactiveMessage =
		"By setting the contractor's active status to 'Active', you will be able to see " +
		"this contractor in future payrolls.";

	[Inject] public IDialogService DialogService { get; set; } = null!;
	[Inject] public IDispatcher Dispatcher { get; set; } = null!;
	[Inject] public IState<ContractorState> ContractorState { get; set; } = null!;
	[Inject] public ContractorCommands ContractorCommands { get; set; } = null!;

	[Parameter, EditorRequired] public ContractorDto Contractor { get; set; } = null!;

	private bool LoadOverlay { get; set; }
		
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<MudChip<string>>(0);
		// ?? binds tighter than ?:, so a null contractor or a false Active gives the Default color
		// and the "Inactive" label.
		__builder.AddComponentParameter(1, "Color", Contractor?.Active ?? false ? Color.Success : Color.Default);
		__builder.AddComponentParameter(2, "Label", true);
		__builder.AddComponentParameter(3, "Size", Size.Small);
		__builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmToggleActive));
		__builder.AddAttribute(5, "ChildContent", new RenderFragment(chipBuilder =>
			chipBuilder.AddContent(6, Contractor?.Active ?? false ? "Active" : "Inactive")));
		__builder.CloseComponent();
		__builder.AddMarkupContent(7, "\n\n");

		// Load Overlay
		__builder.OpenComponent<LoadingOverlay>(8);
		__builder.AddComponentParameter(9, "Loading", LoadOverlay);
		__builder.CloseComponent();
	}

	private void ConfirmToggleActive()
	{
		// Terminated contractors cannot be toggled, so the click opens no dialog.
		if (Contractor.TerminationDate != null)
			return;
        
		var dp = new DialogParameters();
		dp.Add("SubmitActionAsync", new Func<Task>(ToggleActive));
		dp.Add("SubmitColor", Color.Warning);
		dp.Add("ConfirmButtonText", "Set to " + (Contractor.Active ? "Inactive" : "Active"));
		dp.Add("Title", "Toggle Active Status");
		dp.Add("Message1", "Set active status to: " + (Contractor.Active ? "Inactive" : "Active"));
		dp.Add("Message2", Contractor.Active ? _activeMessage : _inactiveMessage);

		DialogService.Show<ConfirmDialog>("", dp);
	}

	private async Task ToggleActive()
	{
		if (Contractor.TerminationDate != null)
			return;

		var recordCopy = Contractor.Copy();

		recordCopy.Active = !recordCopy.Active;

		// Re-render explicitly on each side of the await so the overlay shows during the update
		// and clears after it; the call arrives through the dialog's delegate, not this
		// component's own event handler.
		LoadOverlay = true;
		StateHasChanged();

		var response = await ContractorCommands.Update(recordCopy, true, false);

		LoadOverlay = false;
		StateHasChanged();

		// A null response or null Data leaves the state unchanged; the overlay has already been
		// cleared above.
		if (response?.Data == null)
			return;

		// With a selected contractor, the returned record replaces the selection; otherwise the
		// entry with the same PublicId is replaced in the Contractors list, and updateList is null
		// if the state holds no list.
		if (ContractorState.Value.SelectedContractor != null)
		{
			Dispatcher.Dispatch(new SelectContractorAction(response.Data));
		}
		else
		{
			var updateList = 
				ContractorState.Value.Contractors?.Replace(
					x => x.PublicId == response.Data.PublicId, response.Data);
			
			Dispatcher.Dispatch(new UpdateContractorsAction(updateList));
		}
	}
}
