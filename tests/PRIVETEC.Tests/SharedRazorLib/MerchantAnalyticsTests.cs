/*
 * Renders the merchant analytics and batch report components with bUnit, backed by a Fluxor store
 * fed from in-memory service implementations instead of HTTP. StoreContext registers MudBlazor,
 * these implementations and the shared client store, then initializes the store before any render.
 * Tests either set an implementation's Answer list for the store's fetches to return, or dispatch
 * store actions directly. They then assert on rendered text. Because the store is shared, a
 * refresh dispatched from one component redraws any other component that reads the same state.
 */
using Bunit;
using Fluxor;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Analytics;
using PRIVETEC.Shared.Client.Merchant.ElavonBatch;
using PRIVETEC.Shared.Client.Store;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Filters.Merchant;
using PRIVETEC.Shared.Merchant.Analytics.CardBrandBreakdown;
using PRIVETEC.Shared.Merchant.Analytics.ChargebackResolutionBreakdown;
using PRIVETEC.Shared.Merchant.Analytics.WeeklySalesBreakdown;
using PRIVETEC.Shared.Merchant.Batch;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Client.Store.Store.Merchant.BatchesReportCase.Actions;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Garridex;
using PRIVETEC.Shared.RazorLib.Merchant.Analytics.Charts;
using PRIVETEC.Shared.RazorLib.Merchant.Merchants;
using PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch.Components;
using Xunit;

namespace PRIVETEC.Tests.SharedRazorLib;

public class MerchantAnalyticsTests
{
    /// <summary>
    /// Returns whatever Answer holds at the time of the call and counts the calls. Chargebacks
    /// throws if it is ever reached.
    /// </summary>
    private sealed class Transactions : IElavonBatchTransactionService
    {
        public int Calls;
        public List<BatchTransactionModel> Answer = new();
        public Task<HttpResult<List<BatchTransactionModel>>> GetAll(TransactionsRequest request) { Calls++; return Task.FromResult(new HttpResult<List<BatchTransactionModel>>(Answer)); }
        public Task<HttpResult<List<BatchTransactionModel>>> Chargebacks(TransactionsRequest request) => throw new NotSupportedException();
    }

    /// <summary>
    /// GetAll(BatchesRequest) returns the current Answer list, so replacing Answer between clicks
    /// changes what the next fetch brings back. The other two overloads throw.
    /// </summary>
    private sealed class Batches : IElavonBatchService
    {
        public List<BatchModel> Answer = new();
        public Task<HttpResult<BatchModel>> Get(Guid? batchPId) => throw new NotSupportedException();
        public Task<HttpResult<List<BatchModel>>> GetAll(MultiBusinessBatchFilter request) => throw new NotSupportedException();
        public Task<HttpResult<List<BatchModel>>> GetAll(BatchesRequest request) => Task.FromResult(new HttpResult<List<BatchModel>>(Answer));
    }

    /// <summary>
    /// Registered so that components injecting IMerchantAnalyticsService can be built. Every method
    /// throws NotSupportedException if called.
    /// </summary>
    private sealed class Breakdowns : IMerchantAnalyticsService
    {
        public Task<HttpResult<CardBrandBreakdown>> CardBrandBreakdown(CardBrandBreakdownRequest request) => throw new NotSupportedException();
        public Task<HttpResult<WeeklySalesBreakdown>> WeeklySalesBreakdown(WeeklySalesBreakdownRequest request) => throw new NotSupportedException();
        public Task<HttpResult<ChargebackResolutionBreakdown>> ChargebackResolutionBreakdown(ChargebackResolutionBreakdownRequest request) => throw new NotSupportedException();
    }

    /// <summary>
    /// ShowResult does nothing, so results are never displayed. The class is internal so that
    /// MerchantTransactionsOverviewTests can register it as well.
    /// </summary>
    internal sealed class Snackbar : ISnackbarErrorHandler
    {
        public void ShowResult<T>(IHttpResult<T> httpResult, string successMessage = null, bool showSuccess = true) { }
        public void ShowResult(IHttpResult httpResult, string successMessage = null, bool showSuccess = true) { }
    }

    // /merchant/analytics: the transactions chart fetches through the store on its first visit and
    // draws one point per day, the day's amounts summed, leaving out rows without a date.
    [Fact]
    public async Task The_transactions_chart_fetches_once_and_plots_daily_totals()
    {
        // 4 March sums to 120.50 + 79.50 = 200 and 5 March to 10. The null-dated 999 must not
        // appear in any point.
        var transactions = new Transactions
        {
            Answer = new()
            {
                new() { TransactionDate = new DateTime(2026, 3, 4, 9, 0, 0), Amount = 120.50m },
                new() { TransactionDate = new DateTime(2026, 3, 4, 17, 30, 0), Amount = 79.50m },
                new() { TransactionDate = new DateTime(2026, 3, 5), Amount = 10m },
                new() { TransactionDate = null, Amount = 999m },
            }
        };
        await using var ctx = await StoreContext(new Batches(), transactions);
        var chart = ctx.Render<TransactionsChart>();

        chart.WaitForAssertion(() => Assert.Contains("Mar 04: 200", chart.Markup));
        Assert.Contains("Mar 05: 10", chart.Markup);
        Assert.DoesNotContain(": 999", chart.Markup);
        // One call shows that the chart's first render fetched exactly once.
        Assert.Equal(1, transactions.Calls);
    }

    /// <summary>
    /// The roles go to the fake authorization; none are granted unless passed.
    /// </summary>
    private static async Task<BunitContext> StoreContext(Batches batches, Transactions transactions, params string[] roles)
    {
        var ctx = new BunitContext();
        // Loose mode answers unconfigured JS calls with defaults, so MudBlazor components can
        // render.
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.AddAuthorization().SetRoles(roles);
        ctx.Services.AddMudServices();
        ctx.Services.AddSingleton<IElavonBatchTransactionService>(transactions);
        ctx.Services.AddSingleton<IElavonBatchService>(batches);
        ctx.Services.AddSingleton<IMerchantAnalyticsService, Breakdowns>();
        ctx.Services.AddSingleton<ISnackbarErrorHandler, Snackbar>();
        ctx.Services.InjectSharedStoreServices();
        ctx.Services.AddFluxor(o => o.ScanAssemblies(typeof(ISharedClientStoreMarker).Assembly));
        // Initialized here, before any render, so that actions dispatched by the tests or by the
        // components reach the reducers and effects.
        await ctx.Services.GetRequiredService<IStore>().InitializeAsync();
        // Gives MudBlazor popovers a host in the same context.
        ctx.Render<MudBlazor.MudPopoverProvider>();
        return ctx;
    }

    // /merchant/reports/batches: a chargeback batch whose list holds a null transaction still
    // shows its cards, the null skipped in every figure.
    [Fact]
    public async Task The_batch_cards_skip_a_null_transaction_of_a_chargeback_batch()
    {
        await using var ctx = await StoreContext(new Batches(), new Transactions());
        var chargeback = new BatchTransactionModel { Amount = -25m, ChargebackReasonCode = "4837" };
        var credit = new BatchTransactionModel { Amount = 10m };
        ctx.Services.GetRequiredService<IDispatcher>().Dispatch(new UpdateBatchesAction(
            new List<BatchModel> { new() { BatchType = BatchType.C, Transactions = new() { null!, chargeback, credit } } }));

        var cards = ctx.Render<BatchesAnalyticsCards>();

        // -25 + 10 = -15, formatted with the current culture's currency format, so the figure
        // matches whatever culture the test runs under.
        Assert.Contains((-15m).ToString("C"), cards.Markup);
    }

    // / (home): refreshing the recent batches chart shows the new batches in the table beside it,
    // and refreshing the table shows them in the chart.
    [Fact]
    public async Task Refreshing_either_recent_batches_view_redraws_the_other()
    {
        var batches = new Batches { Answer = new() { new() { CustomerName = "Analytical Engines", Transactions = new() } } };
        // Grants ViewMerchantReports to the table and chart.
        await using var ctx = await StoreContext(batches, new Transactions(), nameof(AuthRole.ViewMerchantReports));
        var table = ctx.Render<RecentBatchesTable>();
        var chart = ctx.Render<RecentBatchesChart>();
        table.WaitForAssertion(() => Assert.Contains("Analytical Engines", table.Markup));

        batches.Answer = new() { new() { CustomerName = "Difference Engines", Transactions = new() } };
        // Refreshes from the chart; the table must pick up the new list through the shared store.
        chart.Find("button").Click();

        table.WaitForAssertion(() => Assert.Contains("Difference Engines", table.Markup));

        // A batch of 421.5 paid on 4 March should appear as the chart point "Mar 04: 421" after a
        // refresh from the table.
        batches.Answer = new() { new() { BatchAmount = 421.5m, PaymentDate = new DateTime(2030, 3, 4), Transactions = new() } };
        table.Find("button").Click();

        chart.WaitForAssertion(() => Assert.Contains("Mar 04: 421", chart.Markup));
    }
}
