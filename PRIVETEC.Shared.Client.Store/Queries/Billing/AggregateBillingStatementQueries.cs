/*
 * Fetches billing statements for the aggregate view. Get loads one statement by public id, and
 * GetAll loads a list using the StatementFilter kept in BillingStatementState, scoped to the
 * business selected in BusinessState. Both report the result through the snackbar handler and, on
 * success with updateState true, dispatch aggregate-specific update actions; the service's result
 * is returned in every case.
 */
using PRIVETEC.Shared.Client.Billing;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.Billing.AggregateBillingStatementCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Billing.BillingStatementCase;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Billing;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Billing;

public class AggregateBillingStatementQueries
{
    private readonly IState<BusinessState> _businessState;
    private readonly IState<BillingStatementState> _businessBillingStatementState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IBillingStatementService _billingStatementService;

    public AggregateBillingStatementQueries(IState<BusinessState> businessState, 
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
    /// A null billingStatementPId is passed to the service unchanged; no fallback to a selected
    /// statement is applied here.
    /// </summary>
    public async Task<HttpResult<BillingStatementModel>> Get(Guid? billingStatementPId, bool showSuccess = false, bool updateState = true)
    {
        var result = await _billingStatementService.Get(billingStatementPId);

        _snackbarErrorHandler.ShowResult(result, "Billing Statement Fetched", showSuccess);

        if (result.Succeeded is false || updateState is false)
            return result;

        _dispatcher.Dispatch(new UpdateAggregateBillingStatementAction(result.Data));

        return result;
    }

    public async Task<HttpResult<List<BillingStatementModel>>> GetAll(bool showSuccess = false, bool updateState = true)
    {
        // The filter comes from BillingStatementState, and its BusinessPId is overwritten on every
        // call with the selected business's PublicId, or null when no business is selected, so any
        // BusinessPId set on it earlier is replaced.
        var filter = _businessBillingStatementState.Value.StatementFilter;
        filter.BusinessPId = _businessState.Value.SelectedBusiness?.PublicId;

        var result = await _billingStatementService.GetAll(filter);

        _snackbarErrorHandler.ShowResult(result, "Billing Statements Fetched", showSuccess);

        if (result.Succeeded is false || updateState is false)
            return result;

        _dispatcher.Dispatch(new UpdateAggregateBillingStatementsAction(result.Data));

        return result;
    }
}
