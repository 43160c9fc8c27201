/*
 * Drawer for creating timekeeping settings for the business currently selected in the Fluxor
 * BusinessState. OpenDrawer seeds a new settings DTO with that business's PublicId and shows the
 * drawer. TimekeepingSettingsForm edits the DTO, and its submit calls Add, which sends it through
 * TimekeepingSettingsCommands.Add and closes the drawer on success. Visibility is a separate flag
 * here, so closing leaves the last DTO in place until the next OpenDrawer replaces it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.Shared.Client.Store.Commands.Timekeeping;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using PRIVETEC.Shared.RazorLib.Timekeeping.Forms;
using Fluxor;
using Fluxor.Blazor.Web.Components;

namespace PRIVETEC.Shared.RazorLib.Timekeeping.Drawers;

public class AddTimekeepingSettingsDrawer : FluxorComponent
{
    [Inject]
    public IState<BusinessState> BusinessState { get; set; } = null!;

	[Inject]
	public TimekeepingSettingsCommands TimekeepingSettingsCommands { get; set; } = null!;

    /// <summary>
    /// Created by OpenDrawer and bound to the form; it stays set after the drawer closes.
    /// </summary>
    private TimekeepingSettingsDto? TimekeepingSettings { get; set; }
    private bool LoadOverlay { get; set; }
    private bool IsOpen { get; set; }

    public void OpenDrawer()
    {
        // SelectedBusiness may be null, and the DTO is then still created, with a null PublicId.
        TimekeepingSettings = new(
            BusinessState.Value.SelectedBusiness?.PublicId
        );
        IsOpen = true;

        StateHasChanged();
    }

    private async Task Add()
    {
        if (TimekeepingSettings is null)
            return;

        // Read through the LoadingOverlay's Loading parameter at this component's next render.
        LoadOverlay = true;

        var response = await TimekeepingSettingsCommands.Add(TimekeepingSettings, true, true);

        // On failure IsOpen stays true, so the entered values remain for another attempt.
        if (response.Succeeded)
        {
            IsOpen = false;
        }

        LoadOverlay = false;
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        // Only flips visibility and keeps the DTO, so reopening through the drawer shows the
        // earlier values, while OpenDrawer starts over.
        builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { IsOpen = value; }));
        builder.AddAttribute(3, "HeaderContent", (RenderFragment)(header =>
        {
            header.OpenElement(0, "div");
            header.AddAttribute(1, "class", "w-100");
            header.OpenElement(2, "div");
            header.AddAttribute(3, "class", "d-flex align-center w-100 gap-3 mb-4");
            header.OpenComponent<MudBlazor.MudText>(4);
            header.AddComponentParameter(5, "Class", "fw-bold");
            header.AddComponentParameter(6, "Typo", MudBlazor.Typo.h5);
            header.AddAttribute(7, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Add Timekeeping Settings")));
            header.CloseComponent();
            header.OpenComponent<MudBlazor.MudSpacer>(8);
            header.CloseComponent();
            header.CloseElement();
            header.CloseElement();
        }));
        builder.AddAttribute(4, "DrawerContent", (RenderFragment)(content =>
        {
            content.OpenElement(0, "div");
            content.AddAttribute(1, "class", "d-flex flex-column h-100");
            // Before the first OpenDrawer call the DTO is null, and the body is an empty
            // container.
            if (TimekeepingSettings is not null)
            {
                content.OpenComponent<TimekeepingSettingsForm>(2);
                content.AddComponentParameter(3, "TimekeepingSettings", TimekeepingSettings);
                content.AddComponentParameter(4, "OnSubmitAsync", (Func<Task>)Add);
                content.AddComponentParameter(5, "ButtonText", "Add Settings");
                content.CloseComponent();
            }
            content.CloseElement();
        }));
        builder.CloseComponent();

        // Sequence 5 follows the Drawer's 0–4 in this builder.
        builder.OpenComponent<LoadingOverlay>(5);
        builder.AddComponentParameter(6, "Loading", LoadOverlay);
        builder.CloseComponent();
    }
}
