/*
 * Pairs an employee with a payroll item exposed as EmployeePayment. The parameterless constructor
 * leaves both null so they can be set later.
 */
using PRIVETEC.Shared.DTOs.Check.Employee;
using PRIVETEC.Shared.DTOs.Check.Payroll;

namespace PRIVETEC.Shared.Models.Check
{
    public class CheckEmployeePayrollItemPair
    {
        public CheckEmployeePayrollItemPair()
        {
        }

        public CheckEmployeePayrollItemPair(CheckEmployee employee, CheckPayrollItem employeePayment)
        {
            this.Employee = employee;
            this.EmployeePayment = employeePayment;
        }

        public CheckEmployee Employee { get; set; }

        public CheckPayrollItem EmployeePayment { get; set; }
    }
}
