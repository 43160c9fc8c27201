/*
 * Action records for the workplace store: one clears its state, one selects a workplace.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase.Actions;

public record ResetWorkplaceStateAction;
public record SelectWorkplaceAction(WorkplaceDto? Workplace);
