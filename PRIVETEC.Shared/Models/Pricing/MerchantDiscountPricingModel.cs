/*
 * One discount rate and fee for a merchant, optionally tied to a category, with a link back to its
 * pricing.
 */
using PRIVETEC.Shared.Enums;

namespace PRIVETEC.Shared.Models.Pricing
{
    public class MerchantDiscountPricingModel
    {
        public MerchantPricingModel MerchantPricing { get; set; }

        public MerchantDiscountCategory? Category { get; set; }

        public decimal DiscountRate { get; set; }

        public decimal DiscountFee { get; set; }
    }
}
