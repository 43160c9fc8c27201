/*
 * Returns the PayrollDto together with a CheckPayroll after a payroll is added.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;

namespace PRIVETEC.Shared.Payroll.Payroll
{
    public record AddPayrollResponse(PayrollDto Payroll, CheckPayroll CheckPayroll);
}
