/*
 * Fluxor feature state for timekeeping settings. It holds one nullable settings DTO that starts as
 * null, and Fluxor identifies the feature by the name GetName returns.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Timekeeping.TimekeepingSettingsCase;

public class TimekeepingSettingsState : Feature<TimekeepingSettingsState>
{
    public TimekeepingSettingsState(TimekeepingSettingsDto? timekeepingSettings = null)
    {
        TimekeepingSettings = timekeepingSettings;
    }

    public TimekeepingSettingsDto? TimekeepingSettings { get; set; }

    public override string GetName() 
        => "Timekeeping Settings State";
    
    protected override TimekeepingSettingsState GetInitialState()
        => new();
}
