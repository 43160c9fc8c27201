/*
 * A single payroll fee description member, FlatFeePricing, with a display label.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums;

public enum PayrollFeeDescription
{
    [Description("Flat Fee Pricing")]
    FlatFeePricing
}
