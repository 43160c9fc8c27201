/*
 * Per-payroll charge line keyed by PayrollId and Payday, whose stored Charge enters the
 * statement's payroll sum.
 */
namespace PRIVETEC.Shared.Models.Billing;

public class PayrollNextDayChargeModel
{
    public string PayrollId { get; set; }
    public DateTime? Payday { get; set; }
    public decimal Rate { get; set; } = decimal.Zero;
    public int Total { get; set; } = 0;
    public decimal Charge { get; set; } = decimal.Zero;
}
