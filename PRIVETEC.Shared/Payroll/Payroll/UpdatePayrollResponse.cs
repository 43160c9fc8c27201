/*
 * Returns a payroll's fields after an update, matching UpdatePayrollRequest minus its helper
 * properties. Dates, type and frequency are non-nullable here, so each always holds a value,
 * falling back to its default when unset.
 */
using PRIVETEC.Shared.Enums.Check;
using System;

namespace PRIVETEC.Shared.Payroll.Payroll
{
    public class UpdatePayrollResponse
    {
        public Guid PublicId { get; set; }
        public DateOnly PeriodStart { get; set; }
        public DateOnly PeriodEnd { get; set; }
        public DateTimeOffset Deadline { get; set; }
        public DateOnly Payday { get; set; }
        public CheckProcessingPeriod ProcessingPeriod { get; set; }
        public CheckPayrollType Type { get; set; }
        public CheckPayFrequency Frequency { get; set; }
        public PayrollOffCycleOptions OffCycleOptions { get; set; }
    }
}
