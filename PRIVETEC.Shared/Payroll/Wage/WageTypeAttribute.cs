/*
 * Carries the WageType that WagePeriodExtensions.WageType reads from wage period members.
 */
using System;

namespace PRIVETEC.Shared.Payroll.Wage
{
    public class WageTypeAttribute(WageType wageType) : Attribute
    {
        public WageType WageType { get; } = wageType;
    }
}
