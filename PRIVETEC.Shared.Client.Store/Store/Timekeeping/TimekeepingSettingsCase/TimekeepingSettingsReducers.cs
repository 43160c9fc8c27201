/*
 * Reducers for timekeeping settings. Reset builds an empty state with new(). Update replaces the
 * stored settings with the action's DTO.
 */
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.TimekeepingSettingsCase.Actions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Timekeeping.TimekeepingSettingsCase;

public static class TimekeepingSettingsReducers
{
    #region Reset
    /// <summary>
    /// This matches the feature's initial state, since GetInitialState also returns new().
    /// </summary>
    [ReducerMethod]
    public static TimekeepingSettingsState ResetTimekeepingSettingsStateAction(TimekeepingSettingsState state, ResetTimekeepingSettingsStateAction action)
        => new();
    #endregion

    #region Update
    [ReducerMethod]
    public static TimekeepingSettingsState UpdateTimekeepingSettingsAction(TimekeepingSettingsState state, UpdateTimekeepingSettingsAction action)
        => new(action.TimekeepingSettings);
    #endregion 
}
