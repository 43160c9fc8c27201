/*
 * Holds one earning code's value on an employee payment, which it links to by public id; Value may
 * be null.
 */
using PRIVETEC.Shared.Payroll.Earning;
using System;

namespace PRIVETEC.Shared.Payroll.Payroll
{
    public class EarningCodeEarningDto
    {
        public Guid PublicId { get; set; }
        public Guid EmployeePaymentPId { get; set; }
        public EarningCodeDto EarningCode { get; set; }

        public decimal? Value { get; set; }
    }
}
