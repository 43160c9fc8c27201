/*
 * Holds the per-network debit charges: a discount rate, a per-item amount and a per-authorization
 * amount. The typed constructor starts all three at zero, while the parameterless one leaves every
 * property null.
 */
using PRIVETEC.Shared.Enums.PAPI;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class DebitNetworkCharge
    {
        public DebitNetworkCharge()
        {
        }

        public DebitNetworkCharge(CardType cardType)
        {
            Type = cardType;
            DiscountRate = 0;
            DiscountPerItem = 0;
            PerAuth = 0;
        }
        public CardType? Type { get; set; }

        public decimal? DiscountRate { get; set; }

        public decimal? DiscountPerItem { get; set; }

        public decimal? PerAuth { get; set; }
    }
}
