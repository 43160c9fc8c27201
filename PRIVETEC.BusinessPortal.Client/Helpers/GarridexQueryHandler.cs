/*
 * Fetches Plaid bank items, payroll and merchant pricing, and billing statements from API
 * services, reports each outcome through the error handler, and on success writes the data into
 * SessionManager. Every method runs in the same order: await the service, show the result toast,
 * update session state only if the call succeeded, then return the result unchanged so callers can
 * inspect it. Success toasts are off by default, while failures are reported whatever showSuccess
 * says.
 */
using PRIVETEC.BusinessPortal.Client.Helpers.Base;
using PRIVETEC.BusinessPortal.Client.State;
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Billing;
using PRIVETEC.Shared.Models.Pricing;
using PRIVETEC.Shared.Plaid.DTOs;
using System;
using System.Collections.Generic;

namespace PRIVETEC.BusinessPortal.Client.Helpers
{
    public class GarridexQueryHandler : IGarridexQueryHandler
    {
        /// <summary>
        /// Session state written after each successful fetch; it is the only state this class
        /// changes.
        /// </summary>
        private readonly SessionManager _sessionManager;
        private readonly IBillingStatementService _billingStatementService;
        private readonly IPayrollPricingService _payrollPricingService;
        private readonly IMerchantPricingService _merchantPricingService;
        private readonly IPlaidService _plaidService;
        private readonly IErrorHandler _errorHandler;

        public GarridexQueryHandler(
            SessionManager sessionManager,
            IBillingStatementService billingStatementService,
            IPlaidService plaidService,
            IPayrollPricingService payrollPricingService,
            IMerchantPricingService merchantPricingService,
            IErrorHandler errorHandler)
        {
            _sessionManager = sessionManager;
            _billingStatementService = billingStatementService;
            _payrollPricingService = payrollPricingService;
            _merchantPricingService = merchantPricingService;
            _plaidService = plaidService;
            _errorHandler = errorHandler;
        }

        /// <summary>
        /// Loads all Plaid items. On failure UpdatePlaidItems is skipped, so the session keeps
        /// whatever list it held before.
        /// </summary>
        public async Task<HttpResult<List<PlaidItemModel>>> GetPlaidItems(bool showSuccess = false)
        {
            string successMessage = "Bank accounts fetched";
            var result = await _plaidService.GetAll();
            // The toast comes first and the session update second, so the message has already
            // appeared even if updating session state throws.
            _errorHandler.ShowResult_Snackbar(
                httpResult: result,
                successMessage: successMessage,
                showSuccess: showSuccess);
            if (result.Succeeded)
            {
                _sessionManager.UpdatePlaidItems(result.Data);
            }
            return result;
        }

        /// <summary>
        /// Returns one pricing object, unlike the merchant call, which returns a list.
        /// </summary>
        public async Task<HttpResult<PayrollPricingModel>> GetPayrollPricing(bool showSuccess = false)
        {
            string successMessage = "Payroll pricing fetched";
            var result = await _payrollPricingService.Get();
            _errorHandler.ShowResult_Snackbar(
                httpResult: result, 
                successMessage: successMessage,
                showSuccess: showSuccess);
            if (result.Succeeded)
            {
                _sessionManager.UpdatePayrollPricing(result.Data);
            }
            return result;
        }

        /// <summary>
        /// Same flow, with the list going to UpdateMerchantPricings.
        /// </summary>
        public async Task<HttpResult<List<MerchantPricingModel>>> GetMerchantPricings(bool showSuccess = false)
        {
            string successMessage = "Merchant pricings fetched";
            var result = await _merchantPricingService.GetAll();
            _errorHandler.ShowResult_Snackbar(
                httpResult: result,
                successMessage: successMessage,
                showSuccess: showSuccess);
            if (result.Succeeded)
            {
                _sessionManager.UpdateMerchantPricings(result.Data);
            }
            return result;
        }

        /// <summary>
        /// Passes the nullable id straight to the service. On success the fetched statement is
        /// handed to SelectBillingStatement rather than added to a list.
        /// </summary>
        public async Task<HttpResult<BillingStatementModel>> GetBillingStatement(
            Guid? billingStatementPId, 
            bool showSuccess = false)
        {
            var result = await _billingStatementService.Get(billingStatementPId);
            _errorHandler.ShowResult_Snackbar(
                httpResult: result,
                successMessage: "Billing statement fetched",
                showSuccess: showSuccess);
            if (result.Succeeded)
            {
                _sessionManager.SelectBillingStatement(result.Data);
            }
            return result;
        }

        /// <summary>
        /// Hands the whole list to UpdateBillingStatements only on success. A failed call leaves
        /// session data as it was and still returns the failed result.
        /// </summary>
        public async Task<HttpResult<List<BillingStatementModel>>> GetBillingStatements(bool showSuccess = false)
        {
            var result = await _billingStatementService.GetAll();
            _errorHandler.ShowResult_Snackbar(
                httpResult: result,
                successMessage: "Billing statements fetched",
                showSuccess: showSuccess);
            if (result.Succeeded)
            {
                _sessionManager.UpdateBillingStatements(result.Data);
            }
            return result;
        }
    }
}
