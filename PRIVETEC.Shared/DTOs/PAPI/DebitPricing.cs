/*
 * Holds the debit pricing setup. The constructor defaults to surcharge pricing, no authorization
 * method and no pinless setup. It also fills DebitNetworkCharges with one zero-priced entry for
 * each of thirteen networks, so callers edit existing entries rather than add them.
 */
using PRIVETEC.Shared.Enums.PAPI;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class DebitPricing
    {
        public DebitPricing()
        {
            PricingMethod = Enums.PAPI.PricingMethod.SURCHARGE;
            AuthorizationMethod = Enums.PAPI.AuthorizationMethod.None;
            PinlessSetup = false;
            DebitNetworkCharges = new List<DebitNetworkCharge>();

            //Populate with all possible
            DebitNetworkCharges.Add(new DebitNetworkCharge(CardType.ACCEL_EXCHANGE));
            // Each entry is a separate DebitNetworkCharge with rate, per-item and per-auth amounts
            // all set to 0. The card type is the only difference between them.
            DebitNetworkCharges.Add(new DebitNetworkCharge(CardType.AFFN));
            DebitNetworkCharges.Add(new DebitNetworkCharge(CardType.ALASKA_OPTION));
            DebitNetworkCharges.Add(new DebitNetworkCharge(CardType.CU24));
            DebitNetworkCharges.Add(new DebitNetworkCharge(CardType.INTERLINK));
            DebitNetworkCharges.Add(new DebitNetworkCharge(CardType.MAESTRO));
            DebitNetworkCharges.Add(new DebitNetworkCharge(CardType.NETS));
            DebitNetworkCharges.Add(new DebitNetworkCharge(CardType.NYCE));
            DebitNetworkCharges.Add(new DebitNetworkCharge(CardType.POSD));
            DebitNetworkCharges.Add(new DebitNetworkCharge(CardType.PULSE));
            DebitNetworkCharges.Add(new DebitNetworkCharge(CardType.SHAZAM));
            DebitNetworkCharges.Add(new DebitNetworkCharge(CardType.STAR_EXPLORE));
            DebitNetworkCharges.Add(new DebitNetworkCharge(CardType.UNIONPAY_DEBIT));


        }

        public bool PinlessSetup { get; set; }
        public PricingMethod? PricingMethod { get; set; }
        public AuthorizationMethod? AuthorizationMethod { get; set; }
        public List<DebitNetworkCharge>? DebitNetworkCharges { get; set; }
    }
}
