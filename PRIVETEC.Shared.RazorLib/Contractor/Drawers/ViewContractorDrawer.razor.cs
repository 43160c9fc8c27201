/*
 * Renders a drawer that shows a contractor's details and can switch into an editing form, with a
 * loading overlay beside it. The contractor shown, and whether the drawer is open, both come from
 * SelectedContractor in the Fluxor ContractorState. OpenDrawer and closing both dispatch
 * SelectContractorAction instead of setting local fields, and FluxorComponent re-renders when that
 * state changes. Edit mode is local: turning it on takes a Copy() of the selected contractor, the
 * form edits that copy, and Update sends it through ContractorCommands. Closing the drawer also
 * leaves edit mode.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Contractor;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase.Actions;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.RazorLib.Contractor.Components;
using PRIVETEC.Shared.RazorLib.Contractor.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Contractor.Drawers;

public class ViewContractorDrawer : FluxorComponent
{
    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;
    [Inject]
    public IState<ContractorState> ContractorState { get; set; } = null!;
    [Inject]
    public ContractorCommands ContractorCommands { get; set; } = null!;


    /// <summary>
    /// Read from the store on every access, so it reflects the current selection rather than a
    /// value captured when the drawer opened.
    /// </summary>
    private ContractorDto? Contractor => ContractorState.Value.SelectedContractor;
    private ContractorDto? ContractorCopy { get; set; } = null;
    private bool LoadOverlay { get; set; } = false;
    private bool IsOpen
    {
        // Open exactly while the store has a selected contractor.
        get => ContractorState.Value.SelectedContractor is not null;
        // The setter never opens the drawer, since opening happens through the selection
        // dispatched in OpenDrawer. A true value only resets edit mode. A false value also
        // dispatches a null selection, which is what closes the drawer.
        set
        {
            // Reset before any dispatch, so the copy and its unsaved edits are dropped on every
            // close and a later opening starts in the read-only view.
            EditMode = false;
            if (!value) Dispatcher.Dispatch(new SelectContractorAction(null));
        }
    }

    public bool EditMode
    {
        // Edit mode exists exactly while a copy exists. The header switch and the choice between
        // form and details both read it.
        get => ContractorCopy is not null;
        // Turning it on copies the selected contractor at that moment, and turning it off discards
        // the copy along with any unsaved edits. With nothing selected the copy is null, so edit
        // mode stays off.
        set => ContractorCopy = value ? Contractor?.Copy() : null;
    }

    public void OpenDrawer(ContractorDto contractor)
    {
        // Nothing local is set here. The drawer shows once SelectedContractor in the store holds a
        // contractor.
        Dispatcher.Dispatch(new SelectContractorAction(contractor));
    }

    private async Task Update()
    {
        // Guards against a submit arriving after edit mode was switched off or the drawer closed.
        if (ContractorCopy is null) return;

        LoadOverlay = true;
        var response = await ContractorCommands.Update(ContractorCopy, showSuccess: true, updateState: true);

        // A successful update closes the whole drawer, clearing both the selection and edit mode,
        // not just edit mode. On failure both stay as they were so the edits can be resubmitted.
        if (response.Succeeded) IsOpen = false;
        LoadOverlay = false;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed constants used by Blazor's diff to match frames between
        // renders. Keep them unique and unchanged when adding or moving frames.
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
        builder.AddComponentParameter(3, "HeaderContent", (RenderFragment)(header =>
        {
            header.OpenElement(4, "div");
            header.AddAttribute(5, "class", "w-100");
            header.OpenComponent<MudText>(6);
            header.AddComponentParameter(7, "Class", "fw-bold");
            header.AddComponentParameter(8, "Typo", Typo.h5);
            header.AddComponentParameter(9, "ChildContent", (RenderFragment)(title => title.AddContent(10, "Contractor Details")));
            header.CloseComponent();
            header.AddMarkupContent(11, "\n            ");
            header.OpenComponent<MudTooltip>(12);
            // The tooltip names the action the switch would take from the current mode.
            header.AddComponentParameter(13, "Text", EditMode ? "Disable Edit Mode" : "Enable Edit Mode");
            header.AddComponentParameter(14, "ChildContent", (RenderFragment)(tooltip =>
            {
                tooltip.OpenComponent<MudSwitch<bool>>(15);
                tooltip.AddComponentParameter(16, "Color", Color.Primary);
                tooltip.AddComponentParameter(17, "Label", "Edit Mode");
                tooltip.AddComponentParameter(18, "Value", EditMode);
                // Flipping the switch goes through the EditMode setter, so each switch-on takes a
                // fresh copy of the currently selected contractor.
                tooltip.AddComponentParameter(19, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => EditMode = value));
                tooltip.CloseComponent();
            }));
            header.CloseComponent();
            header.CloseElement();
        }));
        builder.AddComponentParameter(20, "DrawerContent", (RenderFragment)(content =>
        {
            content.OpenElement(21, "div");
            content.AddAttribute(22, "class", "d-flex flex-column h-100");

            content.OpenComponent<MudGrid>(23);
            content.AddComponentParameter(24, "Class", "mb-12");
            content.AddComponentParameter(25, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(26);
                grid.AddComponentParameter(27, "xs", 12);
                grid.AddComponentParameter(28, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(29);
                    item.AddComponentParameter(30, "Class", "fw-bold");
                    item.AddComponentParameter(31, "Typo", Typo.subtitle1);
                    item.AddComponentParameter(32, "ChildContent", (RenderFragment)(label => label.AddContent(33, "Contractor Id")));
                    item.CloseComponent();
                    item.AddMarkupContent(34, "\n                    ");
                    item.OpenComponent<MudText>(35);
                    item.AddComponentParameter(36, "Typo", Typo.body1);
                    // Shows the ID of the stored selection, not of the copy being edited.
                    item.AddComponentParameter(37, "ChildContent", (RenderFragment)(text => text.AddContent(38, Contractor?.PublicId)));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
                grid.AddMarkupContent(39, "\n                ");

                grid.OpenComponent<MudItem>(40);
                grid.AddComponentParameter(41, "sm", 4);
                grid.AddComponentParameter(42, "xs", 12);
                grid.AddComponentParameter(43, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(44);
                    item.AddComponentParameter(45, "Class", "fw-bold");
                    item.AddComponentParameter(46, "Typo", Typo.subtitle1);
                    item.AddComponentParameter(47, "ChildContent", (RenderFragment)(label => label.AddContent(48, "Onboard Status")));
                    item.CloseComponent();
                    // The onboard and active chips are only added while a contractor is selected.
                    if (Contractor is not null)
                    {
                        item.OpenComponent<ContractorOnboardChip>(49);
                        item.AddComponentParameter(50, "Contractor", Contractor);
                        item.CloseComponent();
                    }
                }));
                grid.CloseComponent();
                grid.AddMarkupContent(51, "\n                ");

                grid.OpenComponent<MudItem>(52);
                grid.AddComponentParameter(53, "sm", 4);
                grid.AddComponentParameter(54, "xs", 12);
                grid.AddComponentParameter(55, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(56);
                    item.AddComponentParameter(57, "Class", "fw-bold");
                    item.AddComponentParameter(58, "Typo", Typo.subtitle1);
                    item.AddComponentParameter(59, "ChildContent", (RenderFragment)(label => label.AddContent(60, "Active Status")));
                    item.CloseComponent();
                    if (Contractor is not null)
                    {
                        item.OpenComponent<ContractorActiveChip>(61);
                        item.AddComponentParameter(62, "Contractor", Contractor);
                        item.CloseComponent();
                    }
                }));
                grid.CloseComponent();
                grid.AddMarkupContent(63, "\n                ");

                grid.OpenComponent<MudItem>(64);
                grid.AddComponentParameter(65, "sm", 4);
                grid.AddComponentParameter(66, "xs", 12);
                grid.AddComponentParameter(67, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(68);
                    item.AddComponentParameter(69, "Class", "fw-bold");
                    item.AddComponentParameter(70, "Typo", Typo.subtitle1);
                    item.AddComponentParameter(71, "ChildContent", (RenderFragment)(label => label.AddContent(72, "Employment Status")));
                    item.CloseComponent();
                    item.AddMarkupContent(73, "\n                    ");
                    // Unlike the two chips above, this one is added without a null check and
                    // receives Contractor as it is.
                    item.OpenComponent<ContractorEmploymentChip>(74);
                    item.AddComponentParameter(75, "Contractor", Contractor);
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            content.CloseComponent();

            if (Contractor is not null)
            {
                // EditMode already means a copy exists. The explicit null test on ContractorCopy
                // also lets the compiler treat it as non-null for the parameter below.
                if (EditMode && ContractorCopy is not null)
                {
                    content.OpenComponent<ContractorForm>(76);
                    content.AddComponentParameter(77, "Contractor", ContractorCopy);
                    content.AddComponentParameter(78, "OnSubmitAsync", new Func<Task>(Update));
                    content.AddComponentParameter(79, "ButtonText", "Update Contractor");
                    content.CloseComponent();
                }
                else
                {
                    // Outside edit mode, the read-only details view gets the stored contractor
                    // itself rather than a copy.
                    content.OpenComponent<ContractorDetails>(80);
                    content.AddComponentParameter(81, "Contractor", Contractor);
                    content.CloseComponent();
                }
            }
            content.CloseElement();
        }));
        builder.CloseComponent();

        builder.AddMarkupContent(82, "\n\n");

        // The overlay sits beside the drawer rather than inside it, and within this component only
        // Update changes LoadOverlay.
        builder.OpenComponent<LoadingOverlay>(83);
        builder.AddComponentParameter(84, "Loading", LoadOverlay);
        builder.CloseComponent();
    }
}
