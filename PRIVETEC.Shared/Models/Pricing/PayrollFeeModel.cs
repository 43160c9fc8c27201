/*
 * One payroll fee line, shaped like a merchant fee line: category, description, fee, discount,
 * optional override and units.
 */
namespace PRIVETEC.Shared.Models.Pricing
{
    public class PayrollFeeModel
    {
        public string Category { get; set; }

        public string Description { get; set; }

        public decimal Fee { get; set; }

        public decimal Discount { get; set; }

        public decimal? FeeOverride { get; set; }

        public int Units { get; set; }
    }
}
