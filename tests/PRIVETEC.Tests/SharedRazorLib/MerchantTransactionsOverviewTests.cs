using Bunit;
using Fluxor;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using PRIVETEC.Shared.Client.Store;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.StoredCardCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Merchant.Lightbox;
using PRIVETEC.Shared.Merchant.Merchants;
using PRIVETEC.Shared.Merchant.Preauth;
using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.RazorLib.JsInterop;
using PRIVETEC.Shared.RazorLib.Merchant.StoredCards.Components;
using PRIVETEC.Shared.RazorLib.Merchant.Transactions.Components;
using PRIVETEC.Shared.RazorLib.Merchant.Transactions.Forms;
using PRIVETEC.Tests.Integrations;
using PRIVETEC.Tests.Merchant;
using Xunit;
using UpdateTransactionsAction = PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase.Actions.UpdateTransactionsAction;

namespace PRIVETEC.Tests.SharedRazorLib;

// Runs after MerchantJobsTests, not beside it: the Lightbox sale uses its API stand-in, whose first start is not thread-safe.
[Collection(nameof(MerchantJobsTests))]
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

    // Net Settled takes settled returns off settled sales: a return's Amount is positive, as Gross
    // Returned sums it.
    [Fact]
    public async Task Net_settled_takes_settled_returns_off_settled_sales()
    {
        await using var ctx = await Context();
        var dispatcher = ctx.Services.GetRequiredService<IDispatcher>();
        dispatcher.Dispatch(new SelectMerchantTerminalAction(new MerchantTerminal()));
        dispatcher.Dispatch(new UpdateTransactionsAction(new List<ConvergeTransaction>
        {
            new() { TransactionType = TransactionType.Sale, TransactionStatus = TransactionStatus.Settled, TotalAmount = 100m },
            new() { TransactionType = TransactionType.Return, TransactionStatus = TransactionStatus.Settled, TotalAmount = 20m },
        }));

        var tiles = ctx.Render<OverviewDataCards>().FindAll(".mud-paper").Select(c => c.TextContent.Trim()).ToList();

        Assert.Matches(@"^Net Settled\s*\$80\.00$", tiles[0]);
    }

    // A preauth's Complete form shows its cardholder in the disabled fields, not the field names.
    [Fact]
    public async Task The_complete_form_shows_the_preauths_cardholder()
    {
        await using var ctx = await Context();
        ctx.Render<MudBlazor.MudPopoverProvider>();
        var preauth = new ConvergeTransaction
        {
            FirstName = "Grace", LastName = "Hopper", Email = "grace@example.com", Street1 = "2 Navy Way", Street2 = "Suite 5",
            City = "Arlington", Zipcode = "22201", Description = "Ten widgets",
        };

        var form = ctx.Render<CompleteRequestForm>(p => p.Add(x => x.Transaction, preauth).Add(x => x.Request, new PreauthCompleteRequest())
            .Add(x => x.OnSubmitAsync, () => Task.CompletedTask).Add(x => x.ButtonText, "Charge"));

        var shown = form.FindAll("input, textarea").Select(e => e.GetAttribute("value")).ToList();
        Assert.Subset(shown.ToHashSet(), new HashSet<string?> { "Grace", "Hopper", "grace@example.com", "2 Navy Way", "Suite 5", "Arlington", "22201", "Ten widgets" });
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

    // /merchant: the first sale approved in the Lightbox on a terminal with no transactions is
    // listed at once, without a refresh.
    [Fact]
    public async Task The_first_sale_on_a_terminal_with_no_transactions_is_listed()
    {
        var (http, terminal) = await MerchantJobsTests.Boarded("first-sale@example.com");
        await using var ctx = ClientScreens.Context(http);
        ctx.Services.GetRequiredService<IDispatcher>().Dispatch(new UpdateTransactionsAction([]));
        var sale = ctx.Services.GetRequiredService<LightboxCreditCardSaleInterop>();
        var token = await sale.Initiate(MerchantJobsTests.Holder(new LightboxTokenRequest
        {
            TransactionType = TransactionType.Sale, TerminalPId = terminal, InvoiceNumber = "INV-1", Amount = 100m,
        }), _ => { }, _ => { });

        await sale.OnApproved(await MerchantJobsTests.Card(token.Data!));

        var listed = Assert.Single(ctx.Services.GetRequiredService<IState<TransactionState>>().Value.Transactions!);
        Assert.Equal(100m, listed.TotalAmount);
    }
}
