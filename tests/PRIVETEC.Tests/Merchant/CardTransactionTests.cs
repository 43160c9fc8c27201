/*
 * Drives card sales, voids, returns and preauthorizations against the in-process API that
 * MerchantJobsTests hosts, reusing its boarding, cardholder and card-posting helpers.
 * WithStoredCard boards a business, gets a Lightbox session token, posts a card to turn it into a
 * card token and stores that card, and each test starts from that card. Settle asks the API to
 * close the business's batch, which divides each test into a before and an after. Listed queries
 * transactions by id and insists on exactly one match.
 */
using System.Net.Http.Json;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using PRIVETEC.Shared.Client.Merchant.ElavonBatch;
using PRIVETEC.Shared.Client.Merchant.Lightbox;
using PRIVETEC.Shared.Client.Merchant.Preauth;
using PRIVETEC.Shared.Client.Merchant.StoredCards;
using PRIVETEC.Shared.Client.Merchant.Transactions;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Merchant.Batch;
using PRIVETEC.Shared.Merchant.Lightbox;
using PRIVETEC.Shared.Merchant.Preauth;
using PRIVETEC.Shared.Merchant.StoredCards;
using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.RazorLib.Merchant.Transactions.Components;
using PRIVETEC.Tests.Integrations;
using Xunit;

namespace PRIVETEC.Tests.Merchant;

/// <summary>
/// Sales, returns, voids and preauthorizations on a stored card, as the transaction drawer, the refund
/// dialog and the stored card's drawer send them through the project's services to the API stand-in.
/// </summary>
// Runs after MerchantJobsTests, not beside it: both use its API stand-in, whose first start is not thread-safe.
[Collection(nameof(MerchantJobsTests))]
public class CardTransactionTests
{
    /// <summary>A boarded business with one card stored through the Lightbox.</summary>
    private static async Task<(HttpClient Http, StoredCard Card)> WithStoredCard(string email)
    {
        // Each test passes its own email, so each gets its own signed-in client and terminal.
        var (http, terminal) = await MerchantJobsTests.Boarded(email);
        // Holder fills the cardholder fields by dynamic assignment. CCGetToken asks for a session
        // that only tokenises the card, so no amount is set. Data! assumes the call succeeded.
        var token = (await new LightboxService(http).Token(MerchantJobsTests.Holder(new LightboxTokenRequest
        {
            TransactionType = TransactionType.CCGetToken, TerminalPId = terminal, InvoiceNumber = "CARD-1",
        }))).Data!;
        // Card posts the session token with a card number, as the card window would, and returns
        // the gateway's token for that card.
        var cardToken = (await MerchantJobsTests.Card(token)).Token;
        // The returned StoredCard carries the TerminalPId that every later request in these tests
        // reuses.
        return (http, (await new StoredCardService(http).Add(new CreateStoredCardRequest(terminal, null, cardToken, CardType.CreditCard))).Data!);
    }

    /// <summary>The processor closes the day's batch.</summary>
    private static async Task Settle(HttpClient http)
    {
        // Reads the signed-in business's public id from data.publicId in the Business/Get
        // response.
        var business = (await http.GetFromJsonAsync<System.Text.Json.Nodes.JsonObject>("Business/Get"))!["data"]!["publicId"];
        // The response is not checked. Every later assertion about settled state depends on this
        // call having closed the batch.
        await http.PostAsync($"/stand-in/settle?businessPId={business}", null);
    }

    /// <summary>
    /// Assert.Single both returns the only row and fails the test on zero or several rows, so
    /// Listed is used only where exactly one transaction must carry the id.
    /// </summary>
    private static async Task<ConvergeTransaction> Listed(HttpClient http, string? id) =>
        Assert.Single((await new TransactionService(http).Query(new QueryTransactionsRequest { TransactionId = id })).Data!);

    // /merchant/cards and /merchant: a sale on the stored card; a second sale voided before the batch
    // closes; after it closes, part of the first refunded, and no more than what is left of it.
    [Fact]
    public async Task Sales_on_a_stored_card_are_voided_before_settling_and_refunded_after()
    {
        var (http, card) = await WithStoredCard("sale-return-void@example.com");
        var cards = new CreditCardService(http);
        // Both sales share invoice number INV-7; only the amount differs.
        async Task<ConvergeTransaction> Sale(decimal amount)
        {
            var request = card.CreditCardSaleRequest();
            request.Amount = amount; request.InvoiceNumber = "INV-7";
            return (await cards.Sale(request)).Data!;
        }

        var kept = await Sale(100m);
        var voided = await Sale(30m);
        // The void comes before Settle, while the 30 sale's batch is still open. The void gets its
        // own TransactionId, which is what the assertions look up.
        var voiding = (await cards.Void(new CreditCardVoidRequest { TerminalPId = card.TerminalPId, TransactionId = voided.TransactionId })).Data!;
        await Settle(http);
        // Three returns follow settling on the 100 sale. 100.01 exceeds the sale, 40 fits within
        // it, and 60.01 exceeds the 100 − 40 = 60 that remains, so only the middle return is
        // expected to succeed.
        var tooMuch = await cards.Return(new CreditCardReturnRequest { TerminalPId = card.TerminalPId, TransactionId = kept.TransactionId, RefundAmount = 100.01m });
        var refund = (await cards.Return(new CreditCardReturnRequest { TerminalPId = card.TerminalPId, TransactionId = kept.TransactionId, RefundAmount = 40m })).Data!;
        var aboveLeft = await cards.Return(new CreditCardReturnRequest { TerminalPId = card.TerminalPId, TransactionId = kept.TransactionId, RefundAmount = 60.01m });

        Assert.Equal(TransactionType.Void, (await Listed(http, voiding.TransactionId)).TransactionType);
        // The voided sale no longer turns up by its own id; only the void does.
        Assert.Empty((await new TransactionService(http).Query(new QueryTransactionsRequest { TransactionId = voided.TransactionId })).Data!);
        Assert.Equal((false, false), (tooMuch.Succeeded, aboveLeft.Succeeded));
        var returned = await Listed(http, refund.TransactionId);
        Assert.Equal((TransactionType.Return, 40m), (returned.TransactionType, returned.TotalAmount));
        var sale = await Listed(http, kept.TransactionId);
        // The original sale keeps its 100 total after the refund, because the refund is a separate
        // Return row.
        Assert.Equal((TransactionStatus.Settled, 100m), (sale.TransactionStatus, sale.TotalAmount));
        var batch = Assert.Single((await new ElavonBatchService(http).GetAll(new BatchesRequest())).Data!);
        // The single batch holds the sale as +100 and the refund as −40, and neither the voided 30
        // nor its void appears. Sorting descending makes the comparison independent of the order
        // the batch lists them in.
        Assert.Equal(new[] { 100m, -40m }, batch.Transactions.Select(t => t.Amount!.Value).OrderDescending());
    }

    // The transaction drawer of /merchant: Void is enabled on a sale until its batch closes, and
    // Return after.
    [Fact]
    public async Task The_drawer_offers_void_before_a_sale_settles_and_return_after()
    {
        var (http, card) = await WithStoredCard("drawer-void@example.com");
        var request = card.CreditCardSaleRequest();
        request.Amount = 25m; request.InvoiceNumber = "INV-9";
        var sale = (await new CreditCardService(http).Sale(request)).Data!;

        // ClientScreens.Context builds a component test context around the signed-in client, and
        // await using disposes it when the test ends.
        await using var ctx = ClientScreens.Context(http);
        // The drawer receives the authentication state as a cascading value, read once from the
        // registered provider.
        var auth = await ctx.Services.GetRequiredService<AuthenticationStateProvider>().GetAuthenticationStateAsync();
        var screen = ctx.Render<CascadingValue<AuthenticationState>>(p => p.Add(x => x.Value, auth).AddChildContent<ViewTransactionDrawer>());
        async Task<(bool Void, bool Return)> Enabled()
        {
            // InvokeAsync runs OpenDrawer on the renderer's dispatcher. The same sale object,
            // taken before settling, is passed both times, so the expected change in the buttons
            // does not come from the object itself.
            await screen.InvokeAsync(() => screen.FindComponent<ViewTransactionDrawer>().Instance.OpenDrawer(sale));
            // A button counts as enabled when it lacks the disabled attribute. Find throws if no
            // button with that aria-label is rendered.
            bool On(string label) => !screen.Find($"button[aria-label={label}]").HasAttribute("disabled");
            return (On("Void"), On("Return"));
        }

        // The first reading is taken before Settle, and both readings are asserted only after the
        // second.
        var open = await Enabled();
        await Settle(http);

        Assert.Equal((true, false), open);
        Assert.Equal((false, true), await Enabled());
    }

    // The stored card's drawer and the transaction drawer: a preauthorization is held, raised, part
    // of it charged and then the rest; another one is deleted.
    [Fact]
    public async Task A_preauthorization_is_held_raised_and_completed_and_another_deleted()
    {
        var (http, card) = await WithStoredCard("preauth@example.com");
        var preauths = new PreauthService(http);
        async Task<ConvergeTransaction> Hold(decimal amount)
        {
            var request = card.PreauthorizeRequest();
            request.Amount = amount; request.InvoiceNumber = "INV-8";
            return (await preauths.Preauthorize(request)).Data!;
        }

        // Holds 50 on the card. The held id is reused for the increment and for both completions.
        var held = await Hold(50m);
        var listedHeld = await Listed(http, held.TransactionId);
        // Raises the hold by 25, to 75 in all; the response is not kept.
        await preauths.Increment(new PreauthIncrementRequest { TerminalPId = card.TerminalPId, TransactionId = held.TransactionId!, Amount = 25m });
        // Charges 30 of the 75 as a partial shipment, with PreauthAmount set to the amount
        // currently held. That leaves 75 − 30 = 45 held, which the next listing shows.
        var part = (await preauths.Complete(new PreauthCompleteRequest
            { TerminalPId = card.TerminalPId, TransactionId = held.TransactionId, Amount = 30m, PreauthAmount = 75m, ShipmentOption = ShipmentOption.PartialShipment })).Data!;
        var left = await Listed(http, held.TransactionId);
        // Charges the remaining 45 as the complete shipment, so PreauthAmount now equals Amount.
        var rest = (await preauths.Complete(new PreauthCompleteRequest
            { TerminalPId = card.TerminalPId, TransactionId = held.TransactionId, Amount = 45m, PreauthAmount = 45m, ShipmentOption = ShipmentOption.CompleteShipment })).Data!;
        // A second hold of 20 is deleted, so the later query by its id returns nothing.
        var other = await Hold(20m);
        await preauths.Delete(new PreauthDeleteRequest { TerminalPId = card.TerminalPId, TransactionId = other.TransactionId! });

        Assert.Equal((TransactionType.Preauth, TransactionStatus.Open, 50m), (listedHeld.TransactionType, listedHeld.TransactionStatus, listedHeld.TotalAmount));
        Assert.Equal((TransactionType.Preauth, 45m), (left.TransactionType, left.TotalAmount));
        var partSale = await Listed(http, part.TransactionId);
        Assert.Equal((TransactionType.Sale, 30m), (partSale.TransactionType, partSale.TotalAmount));
        var completed = await Listed(http, rest.TransactionId);
        // The final completion becomes a sale under the preauth's own id. The partial charge got a
        // different id, since the held id still listed a 45 preauth after it.
        Assert.Equal((held.TransactionId, TransactionType.Sale, 45m), (completed.TransactionId, completed.TransactionType, completed.TotalAmount));
        Assert.Empty((await new TransactionService(http).Query(new QueryTransactionsRequest { TransactionId = other.TransactionId })).Data!);
    }
}
