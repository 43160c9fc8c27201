/*
 * Reducers for business pricing, each returning a new state object. Reset goes to all nulls, and
 * each update replaces one field while copying the other from the current state.
 */
using PRIVETEC.Shared.Client.Store.Store.Pricing.BusinessPricingCase.Actions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Pricing.BusinessPricingCase
{
    public static class BusinessPricingReducers
    {
        #region ResetBusinessStateAction
        /// <summary>
        /// Fluxor matches this reducer by its action parameter type,
        /// ResetBusinessPricingStateAction, so the method name differing from the action name does
        /// not affect dispatch.
        /// </summary>
        [ReducerMethod]
        public static BusinessPricingState ResetBusinessStateAction(BusinessPricingState state, ResetBusinessPricingStateAction action)
        {
            return state.ResetState();
        }
        #endregion
        #region UpdateBusinessPayrollPricingAction
        [ReducerMethod]
        public static BusinessPricingState UpdateBusinessPayrollPricingAction(BusinessPricingState state, UpdateBusinessPayrollPricingAction action)
        {
            // Named arguments make the field mapping explicit; a null PayrollPricing in the action
            // clears the stored value while merchant pricings carry over.
            return new(payrollPricing: action.PayrollPricing,
                merchantPricings: state.MerchantPricings);
        }
        #endregion
        #region UpdateBusinessMerchantPricingsAction
        [ReducerMethod]
        public static BusinessPricingState UpdateBusinessMerchantPricingsAction(BusinessPricingState state, UpdateBusinessMerchantPricingsAction action)
        {
            // Mirror of the payroll update: only the merchant list changes, and a null list
            // replaces any existing one.
            return new(payrollPricing: state.PayrollPricing,
                merchantPricings: action.MerchantPricings);
        }
        #endregion
    }
}
