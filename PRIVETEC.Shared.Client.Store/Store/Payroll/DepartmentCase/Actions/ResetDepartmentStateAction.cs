/*
 * Action records for the department feature: a parameterless reset, a single selection, and a
 * whole replacement list.
 */
using System.Collections.Generic;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Department;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.DepartmentCase.Actions;

public record ResetDepartmentStateAction;

public record SelectDepartmentAction(DepartmentDto Department);

public record UpdateDepartmentsAction(List<DepartmentDto> Departments);
