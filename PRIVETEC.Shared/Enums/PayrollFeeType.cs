/*
 * Payroll fee kinds; Monthly is the only member and so the default.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums;

public enum PayrollFeeType
{
    [Description("Monthly")]
    Monthly,
}
