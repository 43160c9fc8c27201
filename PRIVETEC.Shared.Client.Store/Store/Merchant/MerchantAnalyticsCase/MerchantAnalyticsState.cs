/*
 * Holds the merchant analytics feature state as six request and result pairs: batches,
 * transactions, chargebacks, card brand breakdown, weekly sales breakdown and chargeback
 * resolution breakdown. The constructor replaces each null request with a default, while results
 * are stored exactly as passed. GetInitialState passes nulls throughout, so a fresh state has
 * default requests and null results. ResetState builds a new instance and leaves the current one
 * untouched. All properties have public setters, so instances can be changed in place.
 */
using PRIVETEC.Shared.DTOs;
using Fluxor;
using PRIVETEC.Shared.Enums.Garridex;
using PRIVETEC.Shared.Merchant.Batch;
using PRIVETEC.Shared.Merchant.Analytics.CardBrandBreakdown;
using PRIVETEC.Shared.Merchant.Analytics.WeeklySalesBreakdown;
using PRIVETEC.Shared.Merchant.Analytics.ChargebackResolutionBreakdown;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantAnalyticsCase
{
    public class MerchantAnalyticsState : Feature<MerchantAnalyticsState>
    {
        /// <summary>
        /// A null request argument gets a default whose date window is computed from the local date
        /// at construction time. A null result argument stays null.
        /// </summary>
        public MerchantAnalyticsState(
            BatchesRequest batchesRequest = default!,
            List<BatchModel> batches = default!,
            TransactionsRequest transactionsRequest = default!,
            List<BatchTransactionModel> transactions = default!,
            TransactionsRequest chargebacksRequest = default!,
            List<BatchTransactionModel> chargebacks = default!,
            CardBrandBreakdown cardBrandBreakdown = default!,
            CardBrandBreakdownRequest cardBrandBreakdownRequest = default!,
            WeeklySalesBreakdown weeklySalesBreakdown = default!,
            WeeklySalesBreakdownRequest weeklySalesBreakdownRequest = default!,
            ChargebackResolutionBreakdown chargebackResolutionBreakdown = default!,
            ChargebackResolutionBreakdownRequest chargebackResolutionBreakdownRequest = default!
            )
        {
            Batches = batches;

            // The default batch window runs from 14 days before today up to today. BatchType stays
            // null.
            BatchesRequest = batchesRequest ?? new BatchesRequest()
            {
                BatchType = null,
                BatchDateAfter = DateOnly.FromDateTime(DateTime.Today).AddDays(-14),
                BatchDateBefore = DateOnly.FromDateTime(DateTime.Today),
            };

            Transactions = transactions;

            // The default transaction window starts one calendar month back. AddMonths clamps to
            // the month's length, so the 31st following a 30-day month yields the 30th.
            TransactionsRequest = transactionsRequest ?? new TransactionsRequest()
            {
                TransactionDateAfter = DateOnly.FromDateTime(DateTime.Today).AddMonths(-1),
                TransactionDateBefore = DateOnly.FromDateTime(DateTime.Today),
            };

            Chargebacks = chargebacks;

            // Chargebacks default to a wider six-month window, although they use the same request
            // type as transactions.
            ChargebacksRequest = chargebacksRequest ?? new TransactionsRequest()
            {
                TransactionDateAfter = DateOnly.FromDateTime(DateTime.Today).AddMonths(-6),
                TransactionDateBefore = DateOnly.FromDateTime(DateTime.Today),
            };

            CardBrandBreakdown = cardBrandBreakdown;

            // Breakdown requests fall back to their parameterless constructors with no date window
            // set here.
            CardBrandBreakdownRequest = cardBrandBreakdownRequest ?? new CardBrandBreakdownRequest();

            WeeklySalesBreakdown = weeklySalesBreakdown;

            WeeklySalesBreakdownRequest = weeklySalesBreakdownRequest ?? new WeeklySalesBreakdownRequest();

            ChargebackResolutionBreakdown = chargebackResolutionBreakdown;

            ChargebackResolutionBreakdownRequest = chargebackResolutionBreakdownRequest ?? new ChargebackResolutionBreakdownRequest();
        }

        public BatchesRequest BatchesRequest { get; set; }
        public List<BatchModel> Batches { get; set; }
        public TransactionsRequest TransactionsRequest { get; set; }
        public List<BatchTransactionModel> Transactions { get; set; }
        public TransactionsRequest ChargebacksRequest { get; set; }
        public List<BatchTransactionModel> Chargebacks { get; set; }
        public CardBrandBreakdownRequest CardBrandBreakdownRequest { get; set; }
        public CardBrandBreakdown CardBrandBreakdown { get; set; }
        public WeeklySalesBreakdownRequest WeeklySalesBreakdownRequest { get; set; }
        public WeeklySalesBreakdown WeeklySalesBreakdown { get; set; }
        public ChargebackResolutionBreakdownRequest ChargebackResolutionBreakdownRequest { get; set; }
        public ChargebackResolutionBreakdown ChargebackResolutionBreakdown { get; set; }

        public override string GetName() => "Merchant Analytics State";

        /// <summary>
        /// Twelve positional nulls, one per constructor parameter, which triggers every request
        /// default and leaves every result null.
        /// </summary>
        protected override MerchantAnalyticsState GetInitialState() => new(null, null, null, null, null, null, null, null, null, null, null, null);

        /// <summary>
        /// Returns a new instance on each call; callers must use the returned state.
        /// </summary>
        public MerchantAnalyticsState ResetState() => GetInitialState();
    }
}
