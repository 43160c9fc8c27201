/*
 * Fetches one business or the business list and mirrors the result into BusinessState through
 * Fluxor actions. Both methods fall back to values held in BusinessState when the caller supplies
 * none. Each reports the result through the snackbar handler and dispatches only on success with
 * updateState true.
 */
using PRIVETEC.Shared.Client.Business;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase.Actions;
using PRIVETEC.Shared.Business;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.General;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Business;

public class BusinessQueries
{
    private readonly IState<BusinessState> _businessState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IBusinessService _businessService;

    public BusinessQueries(IState<BusinessState> businessState, 
        IDispatcher dispatcher, 
        ISnackbarErrorHandler snackbarErrorHandler,
        IBusinessService businessService)
    {
        _businessState = businessState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _businessService = businessService;
    }

    /// <summary>
    /// The id used is businessPId when given, else the selected business's PublicId. For example,
    /// Get() with a business selected refetches that business, while with none selected the service
    /// receives null.
    /// </summary>
    public async Task<HttpResult<BusinessModel>> Get(Guid? businessPId = null, bool showSuccess = false, bool updateState = true)
    {
        var result = await _businessService.Get(businessPId ?? _businessState.Value.SelectedBusiness?.PublicId);

        _snackbarErrorHandler.ShowResult(result, "Business Fetched", showSuccess);

        if (result.Succeeded is false || updateState is false)
            return result;

        _dispatcher.Dispatch(new UpdateBusinessAction(result.Data));

        return result;
    }

    /// <summary>
    /// A null filter is replaced by BusinessState.Filter, so GetAll() lists businesses using the
    /// filter already kept in state.
    /// </summary>
    public async Task<HttpResult<List<BusinessModel>>> GetAll(BusinessFilter? filter = null, bool showSuccess = false, bool updateState = true)
    {
        filter ??= _businessState.Value.Filter;

        var result = await _businessService.GetAll(filter);

        _snackbarErrorHandler.ShowResult(result, "Businesses Fetched", showSuccess);

        if (result.Succeeded is false || updateState is false)
            return result;

        _dispatcher.Dispatch(new UpdateBusinessesAction(result.Data));

        return result;
    }
}
