/*
 * Payroll fee line whose stored Charge enters the payroll sum that PayrollMinimum may raise; the
 * charge is not derived here.
 */
namespace PRIVETEC.Shared.Models.Billing;

public class PayrollFeeChargeModel
{
    public string Category { get; set; }
    public string Description { get; set; }
    public decimal Fee { get; set; } = decimal.Zero;
    public decimal Discount { get; set; } = decimal.Zero;
    public int Units { get; set; } = 0;
    public decimal Charge { get; set; } = decimal.Zero;
}
