/*
 * Declares an empty non-static class with no members.
 */
namespace PRIVETEC.Shared.Payroll.Payroll;

public class PayrollEmployeeExtensions
{
}
