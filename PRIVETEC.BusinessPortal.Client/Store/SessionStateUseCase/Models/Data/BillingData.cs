/*
 * Mutable holder for the billing part of the session model. Reducers assign these properties in
 * place on the existing model and then wrap that same model in a new SessionState.
 */
using PRIVETEC.Shared.Plaid.DTOs;
using System.Collections.Generic;

namespace PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase.Models.Data
{
    public class BillingData
    {
        public List<PlaidItemModel> PlaidItems { get; set; }
        public PRIVETEC.Shared.Models.Pricing.PayrollPricingModel PayrollPricing { get; set; }
        public List<PRIVETEC.Shared.Models.Pricing.MerchantPricingModel> MerchantPricings { get; set; }
        public List<PRIVETEC.Shared.Models.Billing.BillingStatementModel> BillingStatements { get; set; }
        public PRIVETEC.Shared.Models.Billing.BillingStatementModel SelectedBillingStatement { get; set; }
    }
}
