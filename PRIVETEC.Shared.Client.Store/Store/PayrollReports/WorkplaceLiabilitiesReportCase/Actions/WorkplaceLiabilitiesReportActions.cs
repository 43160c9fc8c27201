/*
 * Action records for the workplace liabilities report. Every value they carry can be null.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;

namespace PRIVETEC.Shared.Client.Store.Store.PayrollReports.WorkplaceLiabilitiesReportCase.Actions;

/// <summary>
/// A separate type from the workplace store's SelectWorkplaceAction, because each lives in its own
/// namespace.
/// </summary>
public record SelectWorkplaceAction(WorkplaceDto? Workplace);
public record UpdatePayrollsAction(List<CheckPayroll>? Payrolls);
public record UpdateWorkplacesAction(List<WorkplaceDto>? Workplaces);
