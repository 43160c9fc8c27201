/*
 * Groups the discount tiers for one card brand. Qualified, partial-qualified and non-qualified
 * tiers are always created at zero rate and zero per-item. Rewards and commercial non-qualified
 * tiers are added only when the brand is not American Express, so for American Express they stay
 * null. Swipe and Keyed are never set here.
 */
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class PricingTiers
    {
        public PricingTiers()
        {
            Init(false);
        }

        public PricingTiers(bool isAmericanExpress)
        {
            Init(isAmericanExpress);
        }

        private void Init(bool isAmericanExpress)
        {
            // new decimal() is 0, so every tier created below starts at a 0 rate and 0 per item.
            decimal rate = new decimal();
            decimal perItem = new decimal();

            // Each tier gets its own PricingTier object, so editing one tier leaves the others
            // unchanged.
            Qualified = new PricingTier(rate, perItem);
            PartialQualified = new PricingTier(rate, perItem);
            NonQualified = new PricingTier(rate, perItem);

            // This early return is what leaves Rewards and CommercialNonQualified null for
            // American Express.
            if (isAmericanExpress == true)
            {
                return;
            }

            Rewards = new PricingTier(rate, perItem);
            CommercialNonQualified = new PricingTier(rate, perItem);
            return;

        }

        [JsonPropertyName("SWIPE")]
        public PricingTier? Swipe { get; set; }

        [JsonPropertyName("KEYED")]
        public PricingTier? Keyed { get; set; }

        [JsonPropertyName("QUALIFIED")]
        public PricingTier? Qualified { get; set; }

        [JsonPropertyName("PARTIAL_QUALIFIED")]
        public PricingTier? PartialQualified { get; set; }

        [JsonPropertyName("NON_QUALIFED")]
        public PricingTier? NonQualified { get; set; }

        [JsonPropertyName("REWARDS")]
        public PricingTier? Rewards { get; set; }

        [JsonPropertyName("COMMERCIAL_NON_QUALIFIED")]
        public PricingTier? CommercialNonQualified { get; set; }
    }
}
