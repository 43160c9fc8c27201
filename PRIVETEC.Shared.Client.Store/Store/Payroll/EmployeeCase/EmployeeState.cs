/*
 * Fluxor feature state holding the employee list, the selected employee and the request used to
 * fetch all employees. Reducers replace it through the constructor, and ResetState returns a fresh
 * default instance.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Requests.Payroll.Employee;
using Fluxor;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;

public class EmployeeState(
    List<EmployeeDto> employees = null,
    EmployeeDto selectedEmployee = null,
    GetAllEmployeesRequest getAllEmployeesRequest = null)
    : Feature<EmployeeState>
{
    public List<EmployeeDto> Employees { get; set; } = employees;

    public EmployeeDto SelectedEmployee { get; set; } = selectedEmployee;

    /// <summary>
    /// A null request falls back to a new one with IncludeCheckDetails set.
    /// </summary>
    public GetAllEmployeesRequest GetAllEmployeesRequest { get; set; } =
        getAllEmployeesRequest ?? new() { IncludeCheckDetails = true };

    public override string GetName() => "Employee State";

    protected override EmployeeState GetInitialState() => new();

    public EmployeeState ResetState() => GetInitialState();
}
