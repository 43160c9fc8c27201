/*
 * Drawer for editing existing timekeeping settings, opened by a caller that passes those settings
 * to OpenDrawer. The form is bound to whatever the settings' Copy() returns rather than to the
 * argument itself. Its submit runs Update, which sends that object through
 * TimekeepingSettingsCommands.Update and closes the drawer on success. The body shows the
 * settings' PublicId as read-only text above the form. Unlike the add drawers, it derives from
 * plain ComponentBase and reads no Fluxor state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.Shared.Client.Store.Commands.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using PRIVETEC.Shared.RazorLib.Timekeeping.Forms;

namespace PRIVETEC.Shared.RazorLib.Timekeeping.Drawers;

public class EditTimekeepingSettingsDrawer : ComponentBase
{
	[Inject]
	public TimekeepingSettingsCommands TimekeepingSettingsCommands { get; set; } = null!;

    /// <summary>
    /// Set from Copy() on each OpenDrawer; null when null was passed, in which case the drawer
    /// opens with only its header and an empty body.
    /// </summary>
    private TimekeepingSettingsDto? TimekeepingSettingsCopy { get; set; }
    private bool LoadOverlay { get; set; }
    private bool IsOpen { get; set; }

    public void OpenDrawer(TimekeepingSettingsDto? timekeepingSettings)
    {
        IsOpen = true;
        // Taken on every open, so edits left behind when the drawer was closed are replaced at the
        // next OpenDrawer call.
        TimekeepingSettingsCopy = timekeepingSettings?.Copy();

        // A call to this public method does not by itself cause a render.
        StateHasChanged();
    }

    private async Task Update()
    {
        // A submit that arrives without a copy does nothing.
        if (TimekeepingSettingsCopy is null)
            return;

        LoadOverlay = true;

        // Renders the overlay before the await, so it shows while the update runs.
        StateHasChanged();

        var response = await TimekeepingSettingsCommands.Update(TimekeepingSettingsCopy, true, true);

        // On failure the drawer stays open with the edited copy, so the user can retry.
        if (response.Succeeded)
        {
            IsOpen = false;
        }

        // Cleared after both outcomes.
        LoadOverlay = false;
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        // Closing only hides the drawer; the copy is kept until the next OpenDrawer call replaces
        // it.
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
            header.AddAttribute(7, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Update Timekeeping Settings")));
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
            // The extra wrapper div and the grid exist only when there is something to edit.
            if (TimekeepingSettingsCopy is not null)
            {
                content.OpenElement(2, "div");
                content.AddAttribute(3, "class", "d-flex flex-column h-100");

                content.OpenComponent<MudBlazor.MudGrid>(4);
                content.AddComponentParameter(5, "Class", "mb-12");
                // Nested fragments build with their own builders, so their sequence numbers
                // restart at 0.
                content.AddAttribute(6, "ChildContent", (RenderFragment)(grid =>
                {
                    grid.OpenComponent<MudBlazor.MudItem>(0);
                    grid.AddComponentParameter(1, "xs", 12);
                    grid.AddAttribute(2, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudBlazor.MudText>(0);
                        item.AddComponentParameter(1, "Class", "fw-bold");
                        item.AddComponentParameter(2, "Typo", MudBlazor.Typo.subtitle1);
                        item.AddAttribute(3, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Timekeeping Settings Id")));
                        item.CloseComponent();

                        item.OpenComponent<MudBlazor.MudText>(4);
                        item.AddComponentParameter(5, "Typo", MudBlazor.Typo.body1);
                        // The lambda reads the property when the text renders, not when this
                        // fragment is built, so it null-checks again even inside the outer check.
                        item.AddAttribute(6, "ChildContent", (RenderFragment)(text => text.AddContent(0, TimekeepingSettingsCopy?.PublicId)));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();
                }));
                content.CloseComponent();

                // Sequence 7 continues after the MudGrid's 4–6 in the content builder.
                content.OpenComponent<TimekeepingSettingsForm>(7);
                content.AddComponentParameter(8, "TimekeepingSettings", TimekeepingSettingsCopy);
                content.AddComponentParameter(9, "OnSubmitAsync", (Func<Task>)Update);
                content.AddComponentParameter(10, "ButtonText", "Update Settings");
                content.CloseComponent();

                content.CloseElement();
            }
            content.CloseElement();
        }));
        builder.CloseComponent();

        // Sequence 5 follows the Drawer's 0–4 at the top level.
        builder.OpenComponent<LoadingOverlay>(5);
        builder.AddComponentParameter(6, "Loading", LoadOverlay);
        builder.CloseComponent();
    }
}
