/*
 * Carries the public id of the employee item that a new payment is added to.
 */
using System;

namespace PRIVETEC.Shared.Payroll.Payroll
{
    public record AddEmployeePaymentRequest(Guid EmployeeItemPId);
}
