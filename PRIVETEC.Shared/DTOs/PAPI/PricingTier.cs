/*
 * A discount rate and per-item amount pair. Both are required, so the parameterless constructor
 * leaves an invalid instance.
 */
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class PricingTier
    {
        public PricingTier()
        {
        }

        public PricingTier(decimal rate, decimal perItem)
        {
            DiscountRate = rate;
            DiscountPerItem = perItem;
        }

        [Required]
        public decimal? DiscountRate { get; set; }

        [Required]
        public decimal? DiscountPerItem { get; set; }

    }
}
