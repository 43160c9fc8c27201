/*
 * Loads merchant analytics data (batches, batch transactions, chargebacks and three breakdown
 * reports) from three services and stores each in MerchantAnalyticsState. Every method takes an
 * optional request and, when it is null, uses the matching request object held in that same state,
 * so a page can set its criteria in state and call the method with no arguments. Each call reports
 * the result through the snackbar handler, dispatches a per-data-set update action only when the
 * call succeeded and updateState is true, and returns the service's result in all cases.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Analytics;
using PRIVETEC.Shared.Client.Merchant.ElavonBatch;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantAnalyticsCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantAnalyticsCase.Actions;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Enums.Garridex;
using PRIVETEC.Shared.Merchant.Analytics.CardBrandBreakdown;
using PRIVETEC.Shared.Merchant.Analytics.ChargebackResolutionBreakdown;
using PRIVETEC.Shared.Merchant.Analytics.WeeklySalesBreakdown;
using PRIVETEC.Shared.Merchant.Batch;
using PRIVETEC.Shared.Models;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Merchant.Analytics;

public class MerchantAnalyticsQueries
{
    private readonly IState<MerchantAnalyticsState> _merchantAnalyticsState;

    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    /// <summary>
    /// Used for batch lists only; transactions and chargebacks go through _batchTransactionService,
    /// and breakdowns go through _merchantAnalyticsService.
    /// </summary>
    private readonly IElavonBatchService _batchBatchService;

    private readonly IElavonBatchTransactionService _batchTransactionService;

    private readonly IMerchantAnalyticsService _merchantAnalyticsService;

    public MerchantAnalyticsQueries(IState<MerchantAnalyticsState> merchantAnalyticsState,
        IDispatcher dispatcher,
        ISnackbarErrorHandler snackbarErrorHandler,
        IElavonBatchService batchBatchService,
        IElavonBatchTransactionService batchTransactionService,
        IMerchantAnalyticsService merchantAnalyticsService)
    {
        _merchantAnalyticsState = merchantAnalyticsState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _batchBatchService = batchBatchService;
        _batchTransactionService = batchTransactionService;
        _merchantAnalyticsService = merchantAnalyticsService;
    }

    public async Task<HttpResult<List<BatchModel>>> Batches(BatchesRequest? request = null, bool showSuccess = false, bool updateState = true)
    {
        request ??= _merchantAnalyticsState.Value.BatchesRequest;
        // BatchType is reset to default(BatchType), the zero value of the enum, even on a request
        // the caller passed in, so a caller-set batch type never reaches GetAll.
        request.BatchType = default(BatchType);
        var result = await _batchBatchService.GetAll(request);
        _snackbarErrorHandler.ShowResult(result, "Batches Fetched", showSuccess);

        // With updateState false a caller can fetch batches for its own use without replacing the
        // batch list in state.
        if (result.Succeeded is false || updateState is false)
            return result;

        _dispatcher.Dispatch(new UpdateBatchesAction(result.Data));
        return result;
    }

    /// <summary>
    /// Transactions and Chargebacks share the TransactionsRequest type and the same transaction
    /// service. They default to separate state requests, TransactionsRequest and
    /// ChargebacksRequest, and call GetAll and Chargebacks respectively.
    /// </summary>
    public async Task<HttpResult<List<BatchTransactionModel>>> Transactions(TransactionsRequest? request = null, bool showSuccess = false, bool updateState = true)
    {
        request ??= _merchantAnalyticsState.Value.TransactionsRequest;
        var result = await _batchTransactionService.GetAll(request);
        _snackbarErrorHandler.ShowResult(result, "Transactions Fetched", showSuccess);

        if (result.Succeeded is false || updateState is false)
            return result;

        _dispatcher.Dispatch(new UpdateTransactionsAction(result.Data));

        return result;
    }

    public async Task<HttpResult<List<BatchTransactionModel>>> Chargebacks(TransactionsRequest? request = null, bool showSuccess = false, bool updateState = true)
    {
        request ??= _merchantAnalyticsState.Value.ChargebacksRequest;
        var result = await _batchTransactionService.Chargebacks(request);
        _snackbarErrorHandler.ShowResult(result, "Chargebacks Fetched", showSuccess);

        if (result.Succeeded is false || updateState is false)
            return result;

        _dispatcher.Dispatch(new UpdateChargebacksAction(result.Data));

        return result;
    }

    /// <summary>
    /// The three breakdown methods share one shape: the request falls back to its own state field,
    /// the analytics service builds the report, and a single report object, not a list, is
    /// dispatched on success.
    /// </summary>
    public async Task<HttpResult<CardBrandBreakdown>> CardBrandBreakdown(CardBrandBreakdownRequest? request = null,
        bool showSuccess = false,
        bool updateState = true)
    {
        request ??= _merchantAnalyticsState.Value.CardBrandBreakdownRequest;
        var result = await _merchantAnalyticsService.CardBrandBreakdown(request);
        _snackbarErrorHandler.ShowResult(result, "Card Brand Breakdown Fetched", showSuccess);

        if (result.Succeeded is false || updateState is false)
            return result;

        _dispatcher.Dispatch(new UpdateCardBrandBreakdownAction(result.Data));

        return result;
    }

    /// <summary>
    /// WeeklySalesBreakdownRequest from state is used when request is null, and the returned
    /// WeeklySalesBreakdown is dispatched whole.
    /// </summary>
    public async Task<HttpResult<WeeklySalesBreakdown>> WeeklySalesBreakdown(WeeklySalesBreakdownRequest? request = null,
        bool showSuccess = false,
        bool updateState = true)
    {
        request ??= _merchantAnalyticsState.Value.WeeklySalesBreakdownRequest;
        var result = await _merchantAnalyticsService.WeeklySalesBreakdown(request);
        _snackbarErrorHandler.ShowResult(result, "Weekly Sales Breakdown Fetched", showSuccess);

        if (result.Succeeded is false || updateState is false)
            return result;

        _dispatcher.Dispatch(new UpdateWeeklySalesBreakdownAction(result.Data));

        return result;
    }

    /// <summary>
    /// As with the other breakdowns, a failed call returns before any dispatch, so no update action
    /// is sent and the state's ChargebackResolutionBreakdown is left as it was.
    /// </summary>
    public async Task<HttpResult<ChargebackResolutionBreakdown>> ChargebackResolutionBreakdown(ChargebackResolutionBreakdownRequest? request = null,
        bool showSuccess = false,
        bool updateState = true)
    {
        request ??= _merchantAnalyticsState.Value.ChargebackResolutionBreakdownRequest;
        var result = await _merchantAnalyticsService.ChargebackResolutionBreakdown(request);
        _snackbarErrorHandler.ShowResult(result, "Chargeback Resolution Breakdown Fetched", showSuccess);

        if (result.Succeeded is false || updateState is false)
            return result;

        _dispatcher.Dispatch(new UpdateChargebackResolutionBreakdownAction(result.Data));

        return result;
    }
}
