/*
 * Binary overtime exemption status; NonExempt is 0, the default value.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Payroll.Wage;

public enum FlsaOvertimeExemptionStatus
{
    [Description("Not Exempt")]
    NonExempt,
    [Description("Exempt")]
    Exempt,
}
