/*
 * Fluxor action records for the employee store: one selects an employee, one updates a single
 * employee, one replaces the employee list, and one stores a GetAllEmployeesRequest.
 */
using System.Collections.Generic;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase.Actions
{
    public record SelectEmployeeAction(PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee.EmployeeDto Employee);
    /// <summary>
    /// Carries one EmployeeDto, while UpdateEmployeesAction carries a whole list.
    /// </summary>
    public record UpdateEmployeeAction(PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee.EmployeeDto Employee);
    public record UpdateEmployeesAction(List<PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee.EmployeeDto> Employees);
    public record UpdateGetAllEmployeesRequestAction(PRIVETEC.Shared.Requests.Payroll.Employee.GetAllEmployeesRequest GetAllEmployeesRequest);
}
