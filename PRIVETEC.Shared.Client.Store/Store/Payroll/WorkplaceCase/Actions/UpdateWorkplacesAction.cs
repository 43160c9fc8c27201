/*
 * Action record carrying a list of workplace DTOs to dispatch.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase.Actions;

public record UpdateWorkplacesAction(List<WorkplaceDto> Workplaces);
