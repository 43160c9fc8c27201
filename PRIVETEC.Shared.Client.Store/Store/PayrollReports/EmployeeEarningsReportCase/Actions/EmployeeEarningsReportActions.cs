/*
 * Action records for the employee earnings report store.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;

namespace PRIVETEC.Shared.Client.Store.Store.PayrollReports.EmployeeEarningsReportCase.Actions;

public record ResetEmployeeEarningsStateAction;
/// <summary>
/// Sets the selected employee and that employee's payroll items together in one action.
/// </summary>
public record UpdateEmployeeEarningsAction(EmployeeDto Employee, List<CheckPayrollItem> EmployeePayments);
public record UpdateEmployeesAction(List<EmployeeDto> Employees);
