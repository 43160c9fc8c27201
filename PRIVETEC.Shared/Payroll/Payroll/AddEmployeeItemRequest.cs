/*
 * Carries the payroll and employee public ids for adding an employee item.
 */
using System;

namespace PRIVETEC.Shared.Payroll.Payroll
{
    public record AddEmployeeItemRequest(Guid PayrollPId, Guid EmployeePId);
}
