using System.Net;
using System.Net.Http.Json;
using System.Security.Claims;
using Bunit;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Merchant.Merchants;
using PRIVETEC.Shared.Client.Store;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.StoredCardCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact.Address;
using PRIVETEC.Shared.Merchant.Lightbox;
using PRIVETEC.Shared.Merchant.Merchants;
using PRIVETEC.Shared.Merchant.Preauth;
using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.RazorLib.Controls;
using PRIVETEC.Shared.RazorLib.JsInterop;
using PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;
using PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms;
using PRIVETEC.Shared.RazorLib.Merchant.Merchants;
using PRIVETEC.Shared.RazorLib.Merchant.StoredCards.Components;
using PRIVETEC.Shared.RazorLib.Merchant.Transactions.Components;
using PRIVETEC.Shared.RazorLib.Merchant.Transactions.Forms;
using PRIVETEC.Shared.RazorLib.Merchant.Transactions.Tables;
using PRIVETEC.Tests.Integrations;
using PRIVETEC.Tests.Merchant;
using Xunit;
using UpdateTransactionsAction = PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase.Actions.UpdateTransactionsAction;

namespace PRIVETEC.Tests.SharedRazorLib;

// Runs after MerchantJobsTests, not beside it: the Lightbox sale uses its API stand-in, whose first start is not thread-safe.
[Collection(nameof(MerchantJobsTests))]
public class MerchantTransactionsOverviewTests
{
    // Keeps the request each address update sends, and accepts it.
    private sealed class AddressUpdates : ICustomerContactAddressService
    {
        public UpdateCustomerContactAddressRequest? Updated;
        public Task<HttpResult<CustomerContactAddress>> Update(UpdateCustomerContactAddressRequest request)
        {
            Updated = request;
            return Task.FromResult(new HttpResult<CustomerContactAddress>(new CustomerContactAddress { PublicId = request.ContactAddressPId, Street1 = request.Street1 }));
        }
        public Task<HttpResult<CustomerContactAddress>> Add(CreateCustomerContactAddressRequest request) => throw new NotSupportedException();
        public Task<HttpResult<List<CustomerContactAddress>>> SetPrimary(SetPrimaryCustomerContactAddressRequest request) => throw new NotSupportedException();
        public Task<HttpResult> Delete(DeleteCustomerContactAddressRequest request) => throw new NotSupportedException();
    }

    // The API offline for the first call, as on a dropped connection; then every call lists one $100 sale.
    private sealed class OfflineOnce : HttpMessageHandler
    {
        private int _calls;
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            ++_calls == 1
                ? Task.FromException<HttpResponseMessage>(new HttpRequestException("offline"))
                : Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = JsonContent.Create(new { data = new[] { new { totalAmount = 100m } } }) });
    }

    // Ann, signed in with the one role.
    private static AuthenticationState Holding(string role) => new(new ClaimsPrincipal(new ClaimsIdentity([new Claim(ClaimTypes.Name, "ann"), new Claim(ClaimTypes.Role, role)], "test")));

    private static async Task<BunitContext> Context(Action<IServiceCollection>? services = null)
    {
        var ctx = new BunitContext();
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Services.AddMudServices();
        services?.Invoke(ctx.Services);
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

    // The sale form in percent mode, opened with a $200 amount and $15 tax (7.5%): a new amount
    // keeps the rate, so $300 carries $22.50 tax, and clearing the rate leaves no tax.
    [Fact]
    public async Task The_sale_forms_percent_tax_follows_the_amount_and_a_cleared_rate_leaves_no_tax()
    {
        await using var ctx = await Context();
        ctx.Render<MudBlazor.MudPopoverProvider>();
        decimal? tax = 15m;
        var form = ctx.Render<SaleAmountForm>(p => p.Add(x => x.Amount, 200m).Add(x => x.SalesTax, tax).Add(x => x.SalesTaxChanged, v => tax = v));

        form.FindAll("input")[0].Input("300");
        Assert.Equal(22.50m, tax);

        form.FindAll("input")[1].Input("");
        Assert.Equal(0m, tax);
    }

    // /merchant: a transactions query that fails (the connection drops) does not leave the table
    // loading; the refresh button queries again and lists what comes back.
    [Fact]
    public async Task After_a_failed_transactions_query_the_refresh_button_lists_the_transactions()
    {
        await using var ctx = ClientScreens.Context(new HttpClient(new OfflineOnce()) { BaseAddress = new Uri("https://localhost:5001/api/") });
        var dispatcher = ctx.Services.GetRequiredService<IDispatcher>();
        dispatcher.Dispatch(new SelectMerchantTerminalAction(new MerchantTerminal()));
        dispatcher.Dispatch(new UpdateTransactionsAction([]));
        var page = ctx.Render<CascadingValue<AuthenticationState>>(p => p.Add(x => x.Value, Holding(nameof(AuthRole.ViewTransaction)))
            .AddChildContent<TransactionsTable>());
        var refresh = page.FindComponent<TableRefreshButton>();

        await Assert.ThrowsAsync<HttpRequestException>(() => refresh.Find("button").ClickAsync(new()));
        await refresh.Find("button").ClickAsync(new());

        Assert.Contains("$100.00", page.Markup);
    }

    // /merchant/customers: a contact's address being edited keeps what was typed when the list is
    // drawn again (here by adding a new address), so saving it sends the typed street.
    [Fact]
    public async Task An_address_being_edited_keeps_its_typed_street_when_a_new_address_is_added()
    {
        var service = new AddressUpdates();
        await using var ctx = await Context(s => s.AddSingleton<ISnackbarErrorHandler, MerchantAnalyticsTests.Snackbar>().AddSingleton<ICustomerContactAddressService>(service));
        ctx.Render<MudBlazor.MudPopoverProvider>();
        var address = new CustomerContactAddress { PublicId = Guid.NewGuid(), Street1 = "2 Navy Way", City = "Arlington", State = USState.TX, Zipcode = "22201" };
        var contact = new CustomerContact { PublicId = Guid.NewGuid(), Addresses = [address] };
        ctx.Services.GetRequiredService<IDispatcher>().Dispatch(new SelectCustomerAction(new Customer { Contacts = [contact] }));
        var page = ctx.Render<CascadingValue<AuthenticationState>>(p => p.Add(x => x.Value, Holding(nameof(AuthRole.UpdateCustomer)))
            .AddChildContent<ContactAddresses>(c => c.Add(x => x.Contact, contact)));

        await page.InvokeAsync(() => page.FindComponent<AddressDetails>().Instance.OnToggleEditMode(address));
        page.Find("input").Input("9 Fleet St");
        page.FindAll("button").Single(b => b.TextContent.Contains("Add New Address")).Click();
        var form = page.FindComponents<AddressForm>()[0];
        await form.FindComponents<MudBlazor.MudIconButton>().First(b => b.Instance.Icon == MudBlazor.Icons.Material.Filled.Check).Find("button").ClickAsync(new());

        Assert.Equal("9 Fleet St", service.Updated?.Street1);
    }

    // Home: past ten merchant accounts the table pages them, ten at a time.
    [Fact]
    public async Task More_than_ten_merchant_accounts_are_paged()
    {
        await using var ctx = await Context(s => s.AddSingleton<IMerchantService>(new MerchantService(new HttpClient())));
        ctx.Render<MudBlazor.MudPopoverProvider>();
        ctx.Services.GetRequiredService<IDispatcher>().Dispatch(new UpdateMerchantsAction(
            Enumerable.Range(1, 25).Select(i => new MerchantDto { Mid = $"80100000{i:00}", Address = new() { Street1 = $"{i} Main St" } }).ToList()));

        var table = ctx.Render<MerchantsTable>();

        Assert.Contains("1-10 of 25", table.Markup);
    }
}
