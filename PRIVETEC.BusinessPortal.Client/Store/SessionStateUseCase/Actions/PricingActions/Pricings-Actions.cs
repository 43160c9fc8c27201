/*
 * Actions that carry pricing into the session billing data. The reducers turn a null
 * merchant-pricing list into an empty list but store a null payroll pricing as given.
 */
using PRIVETEC.Shared.Models.Pricing;
using System.Collections.Generic;

namespace PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase.Actions.PricingActions
{
    public class UpdateMerchantPricingsAction
    {
        public List<MerchantPricingModel> MerchantPricings { get; }
        public UpdateMerchantPricingsAction(List<MerchantPricingModel> merchantPricings)
        {
            MerchantPricings = merchantPricings;
        }
    }

    public class UpdatePayrollPricingAction
    {
        public PayrollPricingModel PayrollPricing { get; }
        public UpdatePayrollPricingAction(PayrollPricingModel payrollPricing)
        {
            PayrollPricing = payrollPricing;
        }
    }
}
