/*
 * Positional record holding the employee details a payroll item needs, keyed by public id, with an
 * optional Check id.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Wage;

namespace PRIVETEC.Shared.Payroll.Payroll;

public record PayrollEmployee(Guid EmployeePId, string? CheckEmployeeId, string Name, string? Email, Address Residence, decimal? DefaultPayRate, WagePeriod? DefaultWagePeriod, PayrollDepartment? Department, IEnumerable<PayrollWorkplace> Workplaces);
