/*
 * Declares the three Fluxor actions for business pricing. One clears the state, and the other two
 * each carry a replacement value for one of its two fields.
 */
using PRIVETEC.Shared.Models.Pricing;
using Fluxor;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Client.Store.Store.Pricing.BusinessPricingCase.Actions
{
    #region ResetBusinessPricingStateAction
    public record ResetBusinessPricingStateAction;
    #endregion
    #region UpdateBusinessMerchantPricingsAction
    public record UpdateBusinessMerchantPricingsAction(List<MerchantPricingModel>? MerchantPricings);
    #endregion
    #region UpdateBusinessPayrollPricingAction
    public record UpdateBusinessPayrollPricingAction(PayrollPricingModel? PayrollPricing);
    #endregion
}
