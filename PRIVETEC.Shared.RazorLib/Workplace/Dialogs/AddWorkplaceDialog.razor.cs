/*
 * Runs a dialog that creates a workplace. On first render it sets the dialog's width and close
 * button. It fetches the business's timekeeping settings only when the store has none yet. It then
 * seeds a new WorkplaceDto from those settings, or an empty one, and stamps the selected
 * business's public id on it. Create sends the DTO through WorkplaceCommands.Add behind an overlay
 * and closes the dialog only when that call succeeds.
 */
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Workplace;
using PRIVETEC.Shared.Client.Store.Queries.Timekeeping;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.TimekeepingSettingsCase;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Workplace.Dialogs;

public partial class AddWorkplaceDialog : FluxorComponent
{
    [Inject]
    public IState<BusinessState> BusinessState { get; set; } = null!;
    [Inject]
    public IState<TimekeepingSettingsState> TimekeepingSettingsState { get; set; } = null!;
    [Inject]
    public TimekeepingSettingsQueries TimekeepingSettingsQueries { get; set; } = null!;
    [Inject]
    public WorkplaceCommands WorkplaceCommands { get; set; } = null!;
    [CascadingParameter]
    public MudDialogInstance MudDialog { get; set; } = null!;

    private WorkplaceDto Workplace { get; set; } = null!;
    private bool LoadingData { get; set; }
    private bool LoadOverlay { get; set; }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        SetMudDialogOptions();
        await LoadData();
    }

    private void SetMudDialogOptions()
    {
        MudDialog.SetOptions(new DialogOptions { MaxWidth = MaxWidth.Small, FullWidth = true, CloseButton = true });
    }

    private async Task LoadData()
    {
        // The query runs only when the store has no settings, and LoadingData is true only while
        // it is running.
        if (TimekeepingSettingsState.Value.TimekeepingSettings is null)
        {
            LoadingData = true;

            await TimekeepingSettingsQueries.GetByBusiness(false, true);

            LoadingData = false;
        }

        // The settings can still be null after the query, in which case the workplace starts blank
        // rather than being filled from the settings.
        Workplace = (TimekeepingSettingsState.Value.TimekeepingSettings is not null) ?
            new(TimekeepingSettingsState.Value.TimekeepingSettings) : new();

        // This is null when no business is selected in the store.
        Workplace.BusinessPId = BusinessState.Value.SelectedBusiness?.PublicId;
    }

    private async Task Create()
    {
        LoadOverlay = true;
        // An explicit render request puts the overlay on screen before the awaited call, and the
        // second request clears it afterwards.
        StateHasChanged();

        var response = await WorkplaceCommands.Add(Workplace, showSuccess: true, updateState: true);

        LoadOverlay = false;
        StateHasChanged();

        // On failure the dialog stays open with the values entered so far.
        if (response.Succeeded)
            MudDialog.Close();
    }
}
