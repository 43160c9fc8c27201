/*
 * One merchant fee line with a category, description, base fee, discount, optional override fee
 * and unit count.
 */
namespace PRIVETEC.Shared.Models.Pricing
{
    public class MerchantFeeModel
    {
        public string Category { get; set; }

        public string Description { get; set; }

        public decimal Fee { get; set; }

        public decimal Discount { get; set; }

        public decimal? FeeOverride { get; set; }

        public int Units { get; set; }
    }
}
