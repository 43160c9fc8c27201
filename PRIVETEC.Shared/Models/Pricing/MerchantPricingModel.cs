/*
 * Pricing for one merchant: a minimum amount, the merchant itself, and lists of discount pricings
 * and fee lines.
 */
using PRIVETEC.Shared.Merchant.Merchants;

namespace PRIVETEC.Shared.Models.Pricing
{
    public class MerchantPricingModel
    {
        public decimal Minimum { get; set; }

        public MerchantDto Merchant { get; set; }

        public List<MerchantDiscountPricingModel> DiscountPricings { get; set; }

        public List<MerchantFeeModel> Fees { get; set; }
    }
}
