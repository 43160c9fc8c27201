/*
 * Payroll pricing line per category. BillingStatementModel sums its stored Charge, which nothing
 * here derives from Rate and Total.
 */
using PRIVETEC.Shared.Enums;

namespace PRIVETEC.Shared.Models.Billing;

public class PayrollChargeModel
{
    public PayrollPricingCategory? Category { get; set; }
    public decimal Rate { get; set; } = decimal.Zero;
    public int Total { get; set; } = 0;
    public decimal Charge { get; set; } = decimal.Zero;
}
