/*
 * Action carrying a settings DTO that becomes the whole timekeeping settings state.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping;

namespace PRIVETEC.Shared.Client.Store.Store.Timekeeping.TimekeepingSettingsCase.Actions;

public record UpdateTimekeepingSettingsAction(TimekeepingSettingsDto TimekeepingSettings);
