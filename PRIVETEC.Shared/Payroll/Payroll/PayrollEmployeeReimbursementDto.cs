/*
 * Carries one reimbursement, an optional amount and a description, linked to an employee payroll
 * item by its public id.
 */
using System;

namespace PRIVETEC.Shared.Payroll.Payroll
{
    public class PayrollEmployeeReimbursementDto
    {
        public Guid PublicId { get; set; }
        public Guid EmployeeItemPId { get; set; }
        public decimal? Amount { get; set; }
        public string Description { get; set; }
    }
}
