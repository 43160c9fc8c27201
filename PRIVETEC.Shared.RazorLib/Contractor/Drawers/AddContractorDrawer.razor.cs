/*
 * Renders a side drawer for creating a contractor, with a loading overlay beside it. The drawer
 * has no separate open flag: it is open exactly while Contractor holds a draft. OpenDrawer creates
 * a fresh draft, and a successful Create clears it. The draft is tied to the business selected in
 * the Fluxor BusinessState and is handed to ContractorForm, whose submit runs Create.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Contractor;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Department;
using PRIVETEC.Shared.RazorLib.Contractor.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Contractor.Drawers;

public class AddContractorDrawer : FluxorComponent
{
    [Inject]
    public IState<BusinessState> BusinessState { get; set; } = null!;
    [Inject]
    public ContractorCommands ContractorCommands { get; set; } = null!;

    /// <summary>
    /// Null when no business is selected, in which case the new draft carries a null business id.
    /// </summary>
    private Guid? BusinessPId => BusinessState.Value.SelectedBusiness?.PublicId;
    private ContractorDto? Contractor { get; set; } = null;
    private bool LoadOverlay { get; set; } = false;
    private bool IsOpen
    {
        get => Contractor is not null;
        // Setting true always builds a new blank draft, so each opening starts from empty fields
        // and any earlier draft is discarded. Setting false drops the draft, which is what closes
        // the drawer. The cast gives the null department argument a definite type.
        set => Contractor = value ? new ContractorDto(BusinessPId, (DepartmentDto?)null) : null;
    }

    public void OpenDrawer()
    {
        IsOpen = true;
        // OpenDrawer is called from outside this component's own event handlers, so the re-render
        // is requested explicitly.
        StateHasChanged();
    }

    private async Task Create()
    {
        if (Contractor is null) return;

        LoadOverlay = true;
        var response = await ContractorCommands.Add(Contractor, showSuccess: true, updateState: true);

        // On failure the draft is kept and the drawer stays open, so the entered data remains for
        // another attempt. The overlay is cleared in both cases.
        if (response.Succeeded) IsOpen = false;
        LoadOverlay = false;
    }

    /// <summary>
    /// Sequence numbers are fixed constants that Blazor's diff uses to match frames between
    /// renders. Keep each one unique and unchanged when editing this tree.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
        builder.AddComponentParameter(3, "HeaderContent", (RenderFragment)(header =>
        {
            header.OpenElement(4, "div");
            header.AddAttribute(5, "class", "d-flex align-center gap-3 w-100");
            header.OpenComponent<MudText>(6);
            header.AddComponentParameter(7, "Class", "fw-bold");
            header.AddComponentParameter(8, "Typo", Typo.h5);
            header.AddComponentParameter(9, "ChildContent", (RenderFragment)(title => title.AddContent(10, "Add Contractor")));
            header.CloseComponent();
            header.CloseElement();
        }));
        builder.AddComponentParameter(11, "DrawerContent", (RenderFragment)(content =>
        {
            content.OpenElement(12, "div");
            content.AddAttribute(13, "class", "d-flex flex-column h-100");
            if (Contractor is not null)
            {
                content.OpenComponent<ContractorForm>(14);
                content.AddComponentParameter(15, "Contractor", Contractor);
                content.AddComponentParameter(16, "OnSubmitAsync", new Func<Task>(Create));
                content.AddComponentParameter(17, "ButtonText", "Add Contractor");
                content.CloseComponent();
            }
            content.CloseElement();
        }));
        builder.CloseComponent();

        builder.AddMarkupContent(18, "\n\n");

        builder.OpenComponent<LoadingOverlay>(19);
        builder.AddComponentParameter(20, "Loading", LoadOverlay);
        builder.CloseComponent();
    }
}
