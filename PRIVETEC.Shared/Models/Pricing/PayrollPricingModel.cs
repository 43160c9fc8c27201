/*
 * Payroll pricing made of per-employee, per-contractor and next-day rates, a minimum, and a list
 * of fee lines.
 */
namespace PRIVETEC.Shared.Models.Pricing
{
    public class PayrollPricingModel
    {
        public decimal EmployeeRate { get; set; }

        public decimal ContractorRate { get; set; }

        public decimal NextDayPayrollRate { get; set; }

        public decimal Minimum { get; set; }

        public List<PayrollFeeModel> Fees { get; set; }
    }
}
