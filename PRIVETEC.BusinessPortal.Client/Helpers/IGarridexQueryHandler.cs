/*
 * Fetch methods of the query handler. Each returns the service's HttpResult, and showSuccess
 * (false by default) decides whether a success toast appears. GetBillingStatement also takes a
 * nullable statement id.
 */
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Billing;
using PRIVETEC.Shared.Models.Pricing;
using PRIVETEC.Shared.Plaid.DTOs;
using System;
using System.Collections.Generic;


namespace PRIVETEC.BusinessPortal.Client.Helpers
{
    public interface IGarridexQueryHandler
    {
        Task<HttpResult<List<PlaidItemModel>>> GetPlaidItems(bool showSuccess = false);
        Task<HttpResult<PayrollPricingModel>> GetPayrollPricing(bool showSuccess = false);
        Task<HttpResult<List<MerchantPricingModel>>> GetMerchantPricings(bool showSuccess = false);
        Task<HttpResult<BillingStatementModel>> GetBillingStatement(Guid? billingStatementPId, bool showSuccess = false);
        Task<HttpResult<List<BillingStatementModel>>> GetBillingStatements(bool showSuccess = false);
    }
}
