/*
 * Loads billing statements into the Fluxor billing-statement state. Get fetches one statement by
 * public id, and GetAll fetches the list matching the state's StatementFilter for the currently
 * selected business. Each call awaits IBillingStatementService, hands the result to the snackbar
 * handler, and dispatches an update action only when the call succeeded and updateState is true;
 * the raw result is returned either way. The service calls match AggregateBillingStatementQueries,
 * and only the dispatched actions differ.
 */
using PRIVETEC.Shared.Client.Billing;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.Billing.BillingStatementCase;
using PRIVETEC.Shared.Client.Store.Store.Billing.BillingStatementCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Billing;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Billing;

public class BillingStatementQueries
{
    private readonly IState<BusinessState> _businessState;
    private readonly IState<BillingStatementState> _businessBillingStatementState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IBillingStatementService _billingStatementService;

    public BillingStatementQueries(IState<BusinessState> businessState, 
        IState<BillingStatementState> businessBillingStatementState, 
        IDispatcher dispatcher, 
        ISnackbarErrorHandler snackbarErrorHandler,
        IBillingStatementService billingStatementService)
    {
        _businessState = businessState;
        _businessBillingStatementState = businessBillingStatementState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _billingStatementService = billingStatementService;
    }

    /// <summary>
    /// On success the single statement is dispatched via UpdateBillingStatementAction; a null id is
    /// sent to the service as is.
    /// </summary>
    public async Task<HttpResult<BillingStatementModel>> Get(Guid? billingStatementPId, bool showSuccess = false, bool updateState = true)
    {
        var result = await _billingStatementService.Get(billingStatementPId);

        _snackbarErrorHandler.ShowResult(result, "Billing Statement Fetched", showSuccess);

        if (result.Succeeded is false || updateState is false)
            return result;

        _dispatcher.Dispatch(new UpdateBillingStatementAction(result.Data));

        return result;
    }

    public async Task<HttpResult<List<BillingStatementModel>>> GetAll(bool showSuccess = false, bool updateState = true)
    {
        // BusinessPId on the state's filter is reassigned before each request. For example, with
        // business X selected the request is scoped to X's PublicId, and with none selected it
        // becomes null.
        var filter = _businessBillingStatementState.Value.StatementFilter;
        filter.BusinessPId = _businessState.Value.SelectedBusiness?.PublicId;

        var result = await _billingStatementService.GetAll(filter);

        _snackbarErrorHandler.ShowResult(result, "Billing Statements Fetched", showSuccess);

        if (result.Succeeded is false || updateState is false)
            return result;

        _dispatcher.Dispatch(new UpdateBillingStatementsAction(result.Data));

        return result;
    }
}
