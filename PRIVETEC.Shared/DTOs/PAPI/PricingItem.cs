/*
 * One price line for an equipment item. It defaults to a purchase of 0. The Range attribute
 * rejects negative amounts.
 */
using PRIVETEC.Shared.Enums.PAPI;
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class PricingItem
    {
        public PricingItem()
        {
            PurchaseType = Enums.PAPI.PurchaseType.Purchase;
            Amount = 0.0M;
        }
        [Required]
        [Range(0.0, double.MaxValue)]
        public decimal? Amount { get; set; }

        [Required]
        public PurchaseType? PurchaseType { get; set; }
    }
}
