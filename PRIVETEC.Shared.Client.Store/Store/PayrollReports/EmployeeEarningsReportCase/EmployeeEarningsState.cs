/*
 * Fluxor feature that holds the selected employee, the employee list and that employee's payroll
 * items. It starts and resets with all three null.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.PayrollReports.EmployeeEarningsReportCase;

public class EmployeeEarningsState(EmployeeDto selectedEmployee = null, List<EmployeeDto> employees = null, List<CheckPayrollItem> employeePayments = null) : Feature<EmployeeEarningsState>
{
    public EmployeeDto SelectedEmployee { get; set; } = selectedEmployee;
    public List<EmployeeDto> Employees { get; set; } = employees;
    public List<CheckPayrollItem> EmployeePayments { get; set; } = employeePayments;

    public override string GetName() => "Employee Earnings State";

    protected override EmployeeEarningsState GetInitialState() => new();
    /// <summary>
    /// Builds a new empty instance and does not read any value from the instance it is called on.
    /// </summary>
    public EmployeeEarningsState ResetState() => GetInitialState();
}
