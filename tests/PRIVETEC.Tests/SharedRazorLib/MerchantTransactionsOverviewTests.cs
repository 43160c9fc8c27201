using Bunit;
using Fluxor;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using PRIVETEC.Shared.Client.Store;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase.Actions;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Merchant.Merchants;
using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.RazorLib.Merchant.Transactions.Components;
using Xunit;
using UpdateTransactionsAction = PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase.Actions.UpdateTransactionsAction;

namespace PRIVETEC.Tests.SharedRazorLib;

public class MerchantTransactionsOverviewTests
{
    // The transactions page's cards: nothing is totalled until a terminal is selected; then net
    // settled counts settled sales only, gross sales leaves out declined ones, voids stand apart.
    [Fact]
    public async Task The_overview_cards_total_by_type_status_and_response_once_a_terminal_is_selected()
    {
        await using var ctx = new BunitContext();
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Services.AddMudServices();
        ctx.Services.AddFluxor(o => o.ScanAssemblies(typeof(ISharedClientStoreMarker).Assembly));
        await ctx.Services.GetRequiredService<IStore>().InitializeAsync();
        var dispatcher = ctx.Services.GetRequiredService<IDispatcher>();
        dispatcher.Dispatch(new UpdateTransactionsAction(new List<ConvergeTransaction>
        {
            new() { TransactionType = TransactionType.Sale, TransactionStatus = TransactionStatus.Settled, TotalAmount = 100m, ResultMessage = "APPROVAL" },
            new() { TransactionType = TransactionType.Sale, TransactionStatus = TransactionStatus.Open, TotalAmount = 50m, ResultMessage = "SUCCESS" },
            new() { TransactionType = TransactionType.Sale, TransactionStatus = TransactionStatus.Open, TotalAmount = 20m, ResultMessage = "DECLINED" },
            new() { TransactionType = TransactionType.Void, TransactionStatus = TransactionStatus.Open, TotalAmount = 5m, ResultMessage = "APPROVAL" },
        }));

        Assert.Contains("Terminal Not Selected", ctx.Render<OverviewDataCards>().Markup);

        dispatcher.Dispatch(new SelectMerchantTerminalAction(new MerchantTerminal()));
        var cards = ctx.Render<OverviewDataCards>().Markup;
        Assert.DoesNotContain("Terminal Not Selected", cards);
        Assert.Contains("$100.00", cards);
        Assert.Contains("$150.00", cards);
        Assert.Contains("$5.00", cards);
    }
}
