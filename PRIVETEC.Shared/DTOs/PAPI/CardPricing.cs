/*
 * Describes card pricing: method, category, Amex acceptance, payment facilitator prefixes,
 * per-card charges and debit pricing. Both constructors run Init, which sets FIXED pricing,
 * creates the nested objects and seeds one CardCharge for each of seven card types in a fixed
 * order. Only the one-argument constructor sets PricingCategory, so the parameterless one leaves
 * it null. ExceptionCharges is never initialized and stays null unless assigned.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using PRIVETEC.Shared.Enums.PAPI;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class CardPricing
    {
        public CardPricing()
        {
            Init();
        }

        public CardPricing(PricingCategory pricingCategory)
        {
            Init();
            PricingCategory = pricingCategory;
        }

        private void Init()
        {
            PricingMethod = Enums.PAPI.PricingMethod.FIXED;

            AmexAcceptingInfo = new AmexAcceptionInfo();

            PaymentFacilitatorInfo = new PaymentFacilitatorInfo();
            PaymentFacilitatorInfo = new PaymentFacilitatorInfo();

            CardCharges = new List<CardCharge>();
            // The seeded list starts with AMERICAN_EXPRESS and ends with VISA_DEBIT. Assigning a
            // new CardCharges list discards all seven defaults.
            CardCharges.Add(new CardCharge(CardType.AMERICAN_EXPRESS));
            CardCharges.Add(new CardCharge(CardType.DISCOVER));
            CardCharges.Add(new CardCharge(CardType.MASTERCARD));
            CardCharges.Add(new CardCharge(CardType.MASTERCARD_DEBIT));
            CardCharges.Add(new CardCharge(CardType.UNIONPAY_CREDIT));
            CardCharges.Add(new CardCharge(CardType.VISA));
            CardCharges.Add(new CardCharge(CardType.VISA_DEBIT));

            DebitPricing = new DebitPricing();
        }


        [Required] public PricingMethod? PricingMethod { get; set; }
        [Required] public PricingCategory? PricingCategory { get; set; }
        [Required] public AmexAcceptionInfo AmexAcceptingInfo { get; set; }

        public PaymentFacilitatorInfo PaymentFacilitatorInfo { get; set; }
        public List<object> ExceptionCharges { get; set; }

        public List<CardCharge> CardCharges { get; set; }
        public DebitPricing DebitPricing { get; set; }
    }

    public class AmexAcceptionInfo
    {
        public AmexAcceptionInfo()
        {
            // A new Amex acceptance record reports no existing acceptance until IsExisting is set.
            IsExisting = false;
        }

        [Required] public bool IsExisting { get; set; }
    }

    public class PaymentFacilitatorInfo
    {
        public PaymentFacilitatorInfo()
        {
            // CardPrefixes starts as an empty list of untyped objects.
            CardPrefixes = new List<object>();
        }

        [Required] public List<object> CardPrefixes { get; set; }
    }

    public class CardCharge
    {
        /// <summary>
        /// This constructor leaves CardType null and builds PricingTiers with its parameterless
        /// constructor. The authorization fee starts at 0.
        /// </summary>
        public CardCharge()
        {
            AuthorizationFee = 0m;
            PricingTiers = new PricingTiers();
        }

        public CardCharge(CardType cardType)
        {
            CardType = cardType;
            AuthorizationFee = 0m;
            // PricingTiers receives true only for AMERICAN_EXPRESS; the other six seeded card
            // types pass false.
            PricingTiers = new PricingTiers(cardType == Enums.PAPI.CardType.AMERICAN_EXPRESS);
        }

        [Required] public CardType? CardType { get; set; }
        
        [Required] public decimal? AuthorizationFee { get; set; }
        
        [Required] public PricingTiers PricingTiers { get; set; }
    }
}
