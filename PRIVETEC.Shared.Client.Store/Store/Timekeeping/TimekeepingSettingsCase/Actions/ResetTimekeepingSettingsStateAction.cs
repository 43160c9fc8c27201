/*
 * Action with no data; its reducer returns a state with no settings.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Timekeeping.TimekeepingSettingsCase.Actions;

public record ResetTimekeepingSettingsStateAction;
