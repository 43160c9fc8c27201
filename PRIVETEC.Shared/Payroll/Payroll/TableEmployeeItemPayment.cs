/*
 * Pairs one employee payroll item with one employee payment record.
 */
namespace PRIVETEC.Shared.Payroll.Payroll;

public record TableEmployeeItemPayment(
    PayrollEmployeeItemDto EmployeeItem,
    PayrollEmployeePaymentDto EmployeePayment);
