/*
 * Holds an employee's pay rate, wage period, overtime exemption status and default supplemental
 * tax method. Copy builds a new instance carrying the same four property values.
 */
using PRIVETEC.Shared.Enums.Check;

namespace PRIVETEC.Shared.Payroll.Wage.Employee
{
    public class EmployeeWageDetails
    {
        public decimal? PayRate { get; set; }
        public WagePeriod? WagePeriod { get; set; }
        public FlsaOvertimeExemptionStatus FlsaOvertimeExemptionStatus { get; set; }
        public CheckSupplementalTaxCalcMethod DefaultSupplementalTaxCalcMethod { get; set; }

        public EmployeeWageDetails Copy() => new()
        {
            PayRate = PayRate,
            WagePeriod = WagePeriod,
            FlsaOvertimeExemptionStatus = FlsaOvertimeExemptionStatus,
            DefaultSupplementalTaxCalcMethod = DefaultSupplementalTaxCalcMethod
        };
    }
}
