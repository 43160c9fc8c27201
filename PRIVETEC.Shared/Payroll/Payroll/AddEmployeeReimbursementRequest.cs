/*
 * Carries the public id of the employee item that a new reimbursement is added to.
 */
using System;

namespace PRIVETEC.Shared.Payroll.Payroll
{
    public record AddEmployeeReimbursementRequest(Guid EmployeeItemPId);
}
