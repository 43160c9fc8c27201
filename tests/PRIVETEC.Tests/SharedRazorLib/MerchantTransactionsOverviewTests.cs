using Bunit;
using Fluxor;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using PRIVETEC.Shared.Client.Store;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.StoredCardCase.Actions;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Merchant.Merchants;
using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.RazorLib.Merchant.StoredCards.Components;
using PRIVETEC.Shared.RazorLib.Merchant.Transactions.Components;
using Xunit;
using UpdateTransactionsAction = PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase.Actions.UpdateTransactionsAction;

namespace PRIVETEC.Tests.SharedRazorLib;

public class MerchantTransactionsOverviewTests
{
    private static async Task<BunitContext> Context()
    {
        var ctx = new BunitContext();
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Services.AddMudServices();
        ctx.Services.AddFluxor(o => o.ScanAssemblies(typeof(ISharedClientStoreMarker).Assembly));
        await ctx.Services.GetRequiredService<IStore>().InitializeAsync();
        return ctx;
    }

    // The transactions page's cards: nothing is totalled until a terminal is selected; then net
    // settled counts settled sales only, gross sales leaves out declined ones, voids stand apart.
    // The cards drawn before the transactions arrive follow them, as on the page's first load.
    [Fact]
    public async Task The_overview_cards_total_by_type_status_and_response_once_a_terminal_is_selected()
    {
        await using var ctx = await Context();
        var dispatcher = ctx.Services.GetRequiredService<IDispatcher>();
        var cards = ctx.Render<OverviewDataCards>();
        Assert.Contains("Terminal Not Selected", cards.Markup);

        dispatcher.Dispatch(new SelectMerchantTerminalAction(new MerchantTerminal()));
        dispatcher.Dispatch(new UpdateTransactionsAction(new List<ConvergeTransaction>
        {
            new() { TransactionType = TransactionType.Sale, TransactionStatus = TransactionStatus.Settled, TotalAmount = 100m, ResultMessage = "APPROVAL" },
            new() { TransactionType = TransactionType.Sale, TransactionStatus = TransactionStatus.Open, TotalAmount = 50m, ResultMessage = "SUCCESS" },
            new() { TransactionType = TransactionType.Sale, TransactionStatus = TransactionStatus.Open, TotalAmount = 20m, ResultMessage = "DECLINED" },
            new() { TransactionType = TransactionType.Void, TransactionStatus = TransactionStatus.Open, TotalAmount = 5m, ResultMessage = "APPROVAL" },
        }));

        cards.WaitForAssertion(() => Assert.Contains("$150.00", cards.Markup));
        Assert.DoesNotContain("Terminal Not Selected", cards.Markup);
        Assert.Contains("$100.00", cards.Markup);
        Assert.Contains("$5.00", cards.Markup);
    }

    // /merchant/cards: the Valid tile counts valid and expiring cards out of all; the Expiring tile
    // counts the expiring ones only, not the expired.
    [Fact]
    public async Task The_stored_card_tiles_count_valid_and_expiring_cards()
    {
        await using var ctx = await Context();
        var thisMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        ctx.Services.GetRequiredService<IDispatcher>().Dispatch(new UpdateStoredCardsAction(
        [
            new() { ExpirationDate = thisMonth.AddMonths(12) },
            new() { ExpirationDate = thisMonth },
            new() { ExpirationDate = thisMonth.AddMonths(-1) },
            new() { ExpirationDate = thisMonth.AddMonths(-2) },
        ]));

        var tiles = ctx.Render<StoredCardsDataCards>().FindAll(".mud-paper").Select(c => c.TextContent.Trim()).ToList();

        Assert.Equal(3, tiles.Count);
        Assert.Matches(@"^Valid\s*2 / 4$", tiles[1]);
        Assert.Matches(@"^Expiring\s*1$", tiles[2]);
    }
}
