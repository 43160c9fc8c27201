/*
 * Fetches a payroll pricing either by its own id (Get) or by business (GetByBusiness) and reports
 * the result on the snackbar. On success with updateState true, it dispatches the pricing with
 * UpdateBusinessPayrollPricingAction. Both methods dispatch that same action, so the store gets
 * the latest successful result from either path under one action type.
 */
using PRIVETEC.Shared.Client.Pricing;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Pricing.BusinessPricingCase.Actions;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Pricing;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Pricing;

public class PayrollPricingQueries
{
    private readonly IState<BusinessState> _businessState;
    private readonly IDispatcher           _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IPayrollPricingService _payrollPricingService;

    public PayrollPricingQueries(IState<BusinessState> businessState, IDispatcher dispatcher,
        ISnackbarErrorHandler                              snackbarErrorHandler, IPayrollPricingService payrollPricingService)
    {
        _businessState             = businessState;
        _dispatcher                = dispatcher;
        _snackbarErrorHandler      = snackbarErrorHandler;
        _payrollPricingService            = payrollPricingService;
    }
    
    /// <summary>
    /// The pricing id is passed to the service unchanged, null included. Unlike GetByBusiness,
    /// there is no fallback to the selected business.
    /// </summary>
    public async Task<HttpResult<PayrollPricingModel>> Get(Guid? payrollPricingPId, bool showSuccess = false, bool updateState = true)
    {
        // Api Request
        var result = await _payrollPricingService.Get(payrollPricingPId);
         
        _snackbarErrorHandler.ShowResult(result, $"Payroll Pricing Fetched",  showSuccess);

        // Update State
        if (result.Succeeded && updateState) _dispatcher.Dispatch(new UpdateBusinessPayrollPricingAction(result.Data));
        return result;
    }
    
    public async Task<HttpResult<PayrollPricingModel>> GetByBusiness(Guid? businessPId = null, bool showSuccess = false, bool updateState = true)
    {
        // GetByBusiness(id) queries that business, and GetByBusiness() uses the selected
        // business's PublicId. If neither is set, the service gets null.
        businessPId ??= _businessState.Value.SelectedBusiness?.PublicId;
        
        // Api Request
        var result = await _payrollPricingService.GetByBusiness(businessPId);
         
        _snackbarErrorHandler.ShowResult(result, $"Payroll Pricing Fetched",  showSuccess);

        // Update State
        if (result.Succeeded && updateState) _dispatcher.Dispatch(new UpdateBusinessPayrollPricingAction(result.Data));
        return result;
    }
}
