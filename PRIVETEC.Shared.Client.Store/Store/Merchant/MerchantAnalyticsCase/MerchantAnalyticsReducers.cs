/*
 * Fluxor reducers for the merchant analytics feature. Each one takes the current
 * MerchantAnalyticsState and a single action, and returns a new state. Only the slot that the
 * action carries is replaced; every other slot is passed through from the old state by reference.
 * Fluxor picks the handler by the action's parameter type, so the method names only mirror the
 * action names.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantAnalyticsCase.Actions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantAnalyticsCase;

/// <summary>
/// The twelve positional constructor arguments do not follow one pattern. Batches, transactions and
/// chargebacks pass the request before the data, while the three breakdowns pass the data before
/// the request. Any new argument must therefore be placed by position with care.
/// </summary>
public static class MerchantAnalyticsReducers
{
    /// <summary>
    /// Delegates to the state's ResetState, so whatever that method returns becomes the new state.
    /// </summary>
    [ReducerMethod]
    public static MerchantAnalyticsState ResetMerchantAnalyticsStateAction(MerchantAnalyticsState state, ResetMerchantAnalyticsStateAction action)
        => state.ResetState();

    /// <summary>
    /// Replaces the first slot, the batches request. The stored batches stay untouched until an
    /// UpdateBatchesAction replaces them.
    /// </summary>
    [ReducerMethod]
    public static MerchantAnalyticsState UpdateBatchesRequestAction(MerchantAnalyticsState state,
        UpdateBatchesRequestAction action) =>
        new(action.Request, state.Batches, state.TransactionsRequest, state.Transactions, state.ChargebacksRequest, state.Chargebacks, state.CardBrandBreakdown, state.CardBrandBreakdownRequest, state.WeeklySalesBreakdown, state.WeeklySalesBreakdownRequest, state.ChargebackResolutionBreakdown, state.ChargebackResolutionBreakdownRequest);

    /// <summary>
    /// Replaces only the second slot, the batches, and keeps the stored batches request.
    /// </summary>
    [ReducerMethod]
    public static MerchantAnalyticsState UpdateBatchesAction(MerchantAnalyticsState state, UpdateBatchesAction action)
        => new(state.BatchesRequest, action.Batches, state.TransactionsRequest, state.Transactions, state.ChargebacksRequest, state.Chargebacks, state.CardBrandBreakdown, state.CardBrandBreakdownRequest, state.WeeklySalesBreakdown, state.WeeklySalesBreakdownRequest, state.ChargebackResolutionBreakdown, state.ChargebackResolutionBreakdownRequest);

    /// <summary>
    /// Third slot: the transactions request. The existing transactions are carried over.
    /// </summary>
    [ReducerMethod]
    public static MerchantAnalyticsState UpdateTransactionsRequestAction(MerchantAnalyticsState state,
        UpdateTransactionsRequestAction action) =>
        new(state.BatchesRequest, state.Batches, action.Request, state.Transactions, state.ChargebacksRequest, state.Chargebacks, state.CardBrandBreakdown, state.CardBrandBreakdownRequest, state.WeeklySalesBreakdown, state.WeeklySalesBreakdownRequest, state.ChargebackResolutionBreakdown, state.ChargebackResolutionBreakdownRequest);

    /// <summary>
    /// Fourth slot: the transactions themselves, keeping the current transactions request.
    /// </summary>
    [ReducerMethod]
    public static MerchantAnalyticsState UpdateTransactionsAction(MerchantAnalyticsState state,
        UpdateTransactionsAction action)
        => new(state.BatchesRequest, state.Batches, state.TransactionsRequest, action.Transactions, state.ChargebacksRequest, state.Chargebacks, state.CardBrandBreakdown, state.CardBrandBreakdownRequest, state.WeeklySalesBreakdown, state.WeeklySalesBreakdownRequest, state.ChargebackResolutionBreakdown, state.ChargebackResolutionBreakdownRequest);

    /// <summary>
    /// Fifth slot: the chargebacks request.
    /// </summary>
    [ReducerMethod]
    public static MerchantAnalyticsState UpdateChargebacksRequestAction(MerchantAnalyticsState state,
        UpdateChargebacksRequestAction action)
        => new(state.BatchesRequest, state.Batches, state.TransactionsRequest, state.Transactions, action.Request, state.Chargebacks, state.CardBrandBreakdown, state.CardBrandBreakdownRequest, state.WeeklySalesBreakdown, state.WeeklySalesBreakdownRequest, state.ChargebackResolutionBreakdown, state.ChargebackResolutionBreakdownRequest);

    /// <summary>
    /// Sixth slot: the chargebacks.
    /// </summary>
    [ReducerMethod]
    public static MerchantAnalyticsState UpdateChargebacksAction(MerchantAnalyticsState state,
        UpdateChargebacksAction action)
        => new(state.BatchesRequest, state.Batches, state.TransactionsRequest, state.Transactions, state.ChargebacksRequest, action.Chargebacks, state.CardBrandBreakdown, state.CardBrandBreakdownRequest, state.WeeklySalesBreakdown, state.WeeklySalesBreakdownRequest, state.ChargebackResolutionBreakdown, state.ChargebackResolutionBreakdownRequest);

    /// <summary>
    /// Seventh slot, which comes before its request: the card brand breakdown is replaced, and
    /// CardBrandBreakdownRequest in the eighth slot is carried over.
    /// </summary>
    [ReducerMethod]
    public static MerchantAnalyticsState UpdateCardBrandBreakdownAction(MerchantAnalyticsState state,
        UpdateCardBrandBreakdownAction action)
        => new(state.BatchesRequest, state.Batches, state.TransactionsRequest, state.Transactions, state.ChargebacksRequest, state.Chargebacks, action.CardBrandBreakdown, state.CardBrandBreakdownRequest, state.WeeklySalesBreakdown, state.WeeklySalesBreakdownRequest, state.ChargebackResolutionBreakdown, state.ChargebackResolutionBreakdownRequest);

    /// <summary>
    /// Ninth slot: the weekly sales breakdown. Its request in the tenth slot stays.
    /// </summary>
    [ReducerMethod]
    public static MerchantAnalyticsState UpdateWeeklySalesBreakdownAction(MerchantAnalyticsState state,
        UpdateWeeklySalesBreakdownAction action) 
        => new(state.BatchesRequest, state.Batches, state.TransactionsRequest, state.Transactions, state.ChargebacksRequest, state.Chargebacks, state.CardBrandBreakdown, state.CardBrandBreakdownRequest, action.WeeklySalesBreakdown, state.WeeklySalesBreakdownRequest, state.ChargebackResolutionBreakdown, state.ChargebackResolutionBreakdownRequest);

    /// <summary>
    /// Eleventh slot: the chargeback resolution breakdown. The twelfth slot, its request, is
    /// carried over.
    /// </summary>
    [ReducerMethod]
    public static MerchantAnalyticsState UpdateChargebackResolutionBreakdownAction(MerchantAnalyticsState state,
        UpdateChargebackResolutionBreakdownAction action)
        => new(state.BatchesRequest, state.Batches, state.TransactionsRequest, state.Transactions, state.ChargebacksRequest, state.Chargebacks, state.CardBrandBreakdown, state.CardBrandBreakdownRequest, state.WeeklySalesBreakdown, state.WeeklySalesBreakdownRequest, action.ChargebackResolutionBreakdown, state.ChargebackResolutionBreakdownRequest);
}
