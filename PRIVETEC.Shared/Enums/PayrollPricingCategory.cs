/*
 * Payroll pricing categories, Employees and Contractors, with display labels.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums;

public enum PayrollPricingCategory
{
    [Description("Employees")]
    Employees,
    
    [Description("Contractors")]
    Contractors
}
