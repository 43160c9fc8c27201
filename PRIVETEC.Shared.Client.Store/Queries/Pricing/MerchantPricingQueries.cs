/*
 * Fetches the merchant pricings of a business and, when the call succeeds and updateState is true,
 * dispatches them into the business pricing state. The business id comes from the caller or,
 * failing that, from the business selected in BusinessState. The snackbar handler sees every
 * result, and the result is returned either way.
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

public class MerchantPricingQueries
{
    private readonly IState<BusinessState> _businessState;
    private readonly IDispatcher           _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IMerchantPricingService _merchantPricingService;

    public MerchantPricingQueries(IState<BusinessState> businessState, IDispatcher dispatcher,
        ISnackbarErrorHandler                              snackbarErrorHandler, IMerchantPricingService merchantPricingService)
    {
        _businessState             = businessState;
        _dispatcher                = dispatcher;
        _snackbarErrorHandler      = snackbarErrorHandler;
        _merchantPricingService            = merchantPricingService;
    }
    
    public async Task<HttpResult<List<MerchantPricingModel>>> GetByBusiness(Guid? businessPId = null, bool showSuccess = false, bool updateState = true)
    {
        // An explicit id always wins. GetByBusiness(id) uses id, GetByBusiness() uses the selected
        // business's PublicId, and with neither set the service receives null.
        businessPId ??= _businessState.Value.SelectedBusiness?.PublicId;
        
        // Api Request
        var result = await _merchantPricingService.GetByBusiness(businessPId);
         
        _snackbarErrorHandler.ShowResult(result, $"Merchant Pricings Fetched",  showSuccess);

        // Update State
        if (result.Succeeded && updateState) _dispatcher.Dispatch(new UpdateBusinessMerchantPricingsAction(result.Data));
        return result;
    }
}
