/*
 * Holds the business pricing slice of the Fluxor store: a payroll pricing model and a merchant
 * pricing list, both nullable and null at start. ResetState returns that same empty value as a new
 * object.
 */
using PRIVETEC.Shared.Models.Pricing;
using Fluxor;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Client.Store.Store.Pricing.BusinessPricingCase
{
    public class BusinessPricingState(
        PayrollPricingModel? payrollPricing = null,
        List<MerchantPricingModel>? merchantPricings = null) : Feature<BusinessPricingState>
    {
        public PayrollPricingModel? PayrollPricing { get; set; } = payrollPricing;
        public List<MerchantPricingModel>? MerchantPricings { get; set; } = merchantPricings;

        public override string GetName()
        {
            return "Business Pricing State";
        }

        protected override BusinessPricingState GetInitialState()
        {
            // Both fields null, the same result as calling the constructor with no arguments.
            return new(null, null);
        }

        public BusinessPricingState ResetState()
        {
            var newState = GetInitialState();
            return newState;
        }
    }
}
