/*
 * Tests render the merchant invoice page (_Invoice) and the invoice list (_Invoices) in bUnit,
 * over a client signed in to a business boarded through MerchantJobsTests. Customers and invoices
 * are created with the client's own services, and the tests then act through the page's action bar
 * and ConfirmDialog. The checks cover the resulting navigation path, the invoice status as the API
 * reports it, and the invoice lists held in the Fluxor InvoiceState and CustomerState. The
 * Collection attribute puts these tests in the same xUnit collection as MerchantJobsTests, so they
 * do not run in parallel with those tests.
 */
using Bunit;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using PRIVETEC.BusinessPortal.RazorLib.Merchant.Invoices;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Merchant.Invoices;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.InvoiceCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase.Actions;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Invoices;
using PRIVETEC.Shared.Merchant.Merchants;
using PRIVETEC.Shared.RazorLib.Controls;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using PRIVETEC.Tests.Integrations;
using PRIVETEC.Tests.Merchant;
using Xunit;

namespace PRIVETEC.Tests.BusinessPortalRazorLib;

/// <summary>
/// The invoice page has two routes: /merchant/invoices/{id} and, from a customer's invoice list,
/// /merchant/customers/{customer}/invoices/{id}. A deleted invoice leads back to the list it came from.
/// </summary>
[Collection(nameof(MerchantJobsTests))]
public class InvoicePageTests
{
    /// <summary>
    /// Adds a customer with one email, one phone and one address. The nested primary objects are
    /// filled in member by member, and the created customer is returned through Data!.
    /// </summary>
    private static async Task<Customer> Customer(HttpClient http, string name, string email)
    {
        var request = new CreateCustomerRequest { Name = name };
        request.PrimaryEmail.Email = email;
        request.PrimaryPhone.Phone = "512 555 0123";
        request.PrimaryAddress.Street1 = "2 Navy Way"; request.PrimaryAddress.City = "Arlington";
        request.PrimaryAddress.Zipcode = "22201"; request.PrimaryAddress.State = USState.TX;
        return (await new CustomerService(http).Add(request)).Data!;
    }

    // A boarded business's invoice for a customer, saved with what Send Invoice needs (a due date and a line).
    private static async Task<(HttpClient Http, InvoiceService Invoices, Invoice Invoice)> SavedInvoice(string email)
    {
        // Boarded yields the signed-in client and the id of the business's terminal.
        var (http, terminalPId) = await MerchantJobsTests.Boarded(email);
        var customer = await Customer(http, "Grace Hopper", "grace@example.com");
        var invoices = new InvoiceService(http);
        // Add takes only the terminal and the customer, so the due date and the line are set on
        // the returned invoice and sent with Update.
        var invoice = (await invoices.Add(new CreateInvoiceRequest(terminalPId, customer.PublicId))).Data!;
        invoice.DueDate = DateTime.Today.AddDays(30);
        // One line of 2 units at 50 each.
        invoice.LineItems = [new() { UnitDescription = "Consulting", Units = 2, UnitPrice = 50m }];
        await invoices.Update(invoice);
        return (http, invoices, invoice);
    }

    // Opens the invoice's page by the route it names and deletes it through the action bar.
    private static async Task OpenAndDelete(BunitContext ctx, IRenderedComponent<MudDialogProvider> dialogs, Invoice invoice, Guid? customerPId)
    {
        // A null CustomerPId renders the /merchant/invoices/{id} route, while a customer id
        // renders the customer's own route.
        var page = ctx.Render<_Invoice>(p => p.Add(x => x.CustomerPId, customerPId).Add(x => x.InvoicePId, invoice.PublicId));
        // The heading with the invoice number shows that the invoice has loaded before the delete
        // button is used.
        page.WaitForAssertion(() => Assert.Contains($"Invoice #{invoice.InvoiceNumber}", page.Markup));
        // The red fab in the action bar is the delete button.
        await page.Find("button.mud-fab-error").ClickAsync(new MouseEventArgs());
        // Waits until the ConfirmDialog has been rendered by the dialog provider.
        dialogs.WaitForAssertion(() => dialogs.FindComponent<ConfirmDialog>());
        // Confirm, as the dialog's button does once the invoice id is typed.
        await dialogs.InvokeAsync(dialogs.FindComponents<ConfirmDialog>().Last().Instance.SubmitActionAsync);
    }

    [Fact]
    public async Task Deleting_an_invoice_returns_to_the_list_of_the_route_it_was_opened_by()
    {
        var (http, terminalPId) = await MerchantJobsTests.Boarded("invoice-page@example.com");
        var customer = await Customer(http, "Grace Hopper", "grace@example.com");

        // One context serves both deletes, and navigation.Uri is read right after each one.
        await using var ctx = ClientScreens.Context(http);
        var dialogs = ctx.Render<MudDialogProvider>();
        var navigation = ctx.Services.GetRequiredService<NavigationManager>();

        // Each call adds a fresh invoice, because the previous one has already been deleted.
        async Task<string> AddAndDelete(Guid? customerPId)
        {
            var invoice = (await new InvoiceService(http).Add(new CreateInvoiceRequest(terminalPId, customer.PublicId))).Data!;
            await OpenAndDelete(ctx, dialogs, invoice, customerPId);
            return new Uri(navigation.Uri).AbsolutePath;
        }

        Assert.Equal("/merchant/invoices", await AddAndDelete(null));
        Assert.Equal($"/merchant/customers/{customer.PublicId}/invoices", await AddAndDelete(customer.PublicId));
    }

    // After Send Invoice the invoice is Pending (not Sent, which nothing sets), so every button of its
    // action bar stays enabled: it can be sent again, its link got again, edited or deleted.
    [Fact]
    public async Task A_sent_invoice_can_be_sent_again()
    {
        var (http, invoices, invoice) = await SavedInvoice("invoice-send@example.com");

        await using var ctx = ClientScreens.Context(http);
        var dialogs = ctx.Render<MudDialogProvider>();
        var page = ctx.Render<_Invoice>(p => p.Add(x => x.InvoicePId, invoice.PublicId));
        // All four action-bar buttons must be enabled before the send.
        page.WaitForAssertion(() => Assert.Equal(4, page.FindAll("button.mud-fab:not([disabled])").Count));
        // The second primary fab, taken by index, is used as Send Invoice.
        await page.FindAll("button.mud-fab-primary")[1].ClickAsync(new MouseEventArgs());
        dialogs.WaitForAssertion(() => dialogs.FindComponent<ConfirmDialog>());
        await dialogs.InvokeAsync(dialogs.FindComponent<ConfirmDialog>().Instance.SubmitActionAsync);

        // The status is read back from the API, not from the page.
        Assert.Equal(InvoiceStatus.Pending, (await invoices.Get(new QueryInvoiceRequest(invoice.PublicId))).Data!.Status);
        page.WaitForAssertion(() => Assert.Equal(4, page.FindAll("button.mud-fab:not([disabled])").Count));
    }

    // A sent (Pending) invoice edited and saved stays Pending as the editor closes, so its mailed link still pays.
    [Fact]
    public async Task A_sent_invoice_stays_pending_through_an_edit()
    {
        var (http, invoices, invoice) = await SavedInvoice("invoice-edit@example.com");
        // The invoice is sent through the service before the page opens, so the editor starts from
        // a sent invoice.
        await invoices.SendPaymentLink(new InvoicePaymentLinkRequest(invoice.PublicId));

        await using var ctx = ClientScreens.Context(http);
        var page = ctx.Render<_Invoice>(p => p.Add(x => x.InvoicePId, invoice.PublicId));
        // Waits until the info fab, which opens the editor, is enabled.
        page.WaitForAssertion(() => page.Find("button.mud-fab-info:not([disabled])"));
        await page.Find("button.mud-fab-info").ClickAsync(new MouseEventArgs());
        page.WaitForAssertion(() => Assert.Contains("Save Invoice", page.Markup));
        await page.FindAll("button").First(b => b.TextContent.Contains("Save Invoice")).ClickAsync(new MouseEventArgs());

        Assert.Equal(InvoiceStatus.Pending, (await invoices.Get(new QueryInvoiceRequest(invoice.PublicId))).Data!.Status);
    }

    // Moving from a paid invoice's page to an unpaid one: the paid invoice's payment is not shown there.
    [Fact]
    public async Task An_invoice_opened_after_a_paid_one_shows_no_payment()
    {
        var (http, paid, _) = await MerchantJobsTests.PaidInvoice("invoice-payment@example.com");
        // The unpaid invoice uses the paid invoice's terminal and customer.
        var unpaid = (await new InvoiceService(http).Add(new CreateInvoiceRequest(paid.TerminalPId, paid.CustomerPId))).Data!;

        await using var ctx = ClientScreens.Context(http);
        var page = ctx.Render<_Invoice>(p => p.Add(x => x.InvoicePId, paid.PublicId));
        page.WaitForAssertion(() => Assert.Contains("Transaction Information", page.Markup));
        // The same rendered component gets the new id, so anything left over from the paid invoice
        // would still be on the page.
        page.Render(p => p.Add(x => x.InvoicePId, unpaid.PublicId));

        page.WaitForAssertion(() => Assert.Contains($"Invoice #{unpaid.InvoiceNumber}", page.Markup));
        Assert.DoesNotContain("Transaction Information", page.Markup);
    }

    // A refresh of Manage Invoices that fails (the sign-in has lapsed) keeps the invoices listed, and
    // the refresh can be pressed again.
    [Fact]
    public async Task A_failed_refresh_keeps_the_listed_invoices()
    {
        var (http, _, invoice) = await SavedInvoice("invoice-refresh@example.com");

        await using var ctx = ClientScreens.Context(http);
        // Selecting the terminal lets the list load that terminal's invoices.
        ctx.Services.GetRequiredService<IDispatcher>().Dispatch(new SelectMerchantTerminalAction(new MerchantTerminal { PublicId = invoice.TerminalPId }));
        var all = ctx.Render<_Invoices>();
        all.WaitForAssertion(() => Assert.Contains($"{invoice.InvoiceNumber}", all.Find("tbody").TextContent));
        // With the bearer header removed, the refresh's call to the API fails.
        http.DefaultRequestHeaders.Authorization = null;
        await all.FindComponent<TableRefreshButton>().Find("button").ClickAsync(new MouseEventArgs());

        // The store must still hold just this one invoice; a null list would make Select yield
        // null and the assertion fail.
        Assert.Equal([invoice.PublicId], ctx.Services.GetRequiredService<IState<InvoiceState>>().Value.Invoices?.Select(i => i.PublicId));
        Assert.Contains($"{invoice.InvoiceNumber}", all.Find("tbody").TextContent);
        // The refresh button must be enabled again after the failure.
        Assert.False(all.FindComponent<TableRefreshButton>().Find("button").HasAttribute("disabled"));
    }

    // Deleting from /merchant/invoices/{id} after a customer's invoice list was opened: Manage
    // Invoices keeps every invoice but the deleted one, and so does the customer's list.
    [Fact]
    public async Task Deleting_an_invoice_keeps_every_other_invoice_in_each_list()
    {
        var (http, terminalPId) = await MerchantJobsTests.Boarded("invoice-lists@example.com");
        var grace = await Customer(http, "Grace Hopper", "grace@example.com");
        var alan = await Customer(http, "Alan Turing", "alan@example.com");
        var invoices = new InvoiceService(http);
        async Task<Guid?> Add(Customer customer) => (await invoices.Add(new CreateInvoiceRequest(terminalPId, customer.PublicId))).Data!.PublicId;
        // Grace gets two invoices, one of which is deleted, and Alan gets one.
        var deleted = await Add(grace);
        var graces = await Add(grace);
        var alans = await Add(alan);

        await using var ctx = ClientScreens.Context(http);
        var dialogs = ctx.Render<MudDialogProvider>();
        ctx.Services.GetRequiredService<IDispatcher>().Dispatch(new SelectMerchantTerminalAction(new MerchantTerminal { PublicId = terminalPId }));
        var invoiceState = ctx.Services.GetRequiredService<IState<InvoiceState>>();
        var customerState = ctx.Services.GetRequiredService<IState<CustomerState>>();
        // Sorts the ids so the comparison does not depend on list order, and maps a null list to
        // an empty array.
        Guid?[] Ids(List<Invoice>? list) => list?.Select(i => i.PublicId).Order().ToArray() ?? [];

        var all = ctx.Render<_Invoices>();
        all.WaitForAssertion(() => Assert.Equal(3, invoiceState.Value.Invoices?.Count));
        // A second _Invoices with Grace's id fills CustomerState with her two invoices.
        var customers = ctx.Render<_Invoices>(p => p.Add(x => x.CustomerPId, grace.PublicId));
        customers.WaitForAssertion(() => Assert.Equal(2, customerState.Value.Invoices?.Count));
        // The deleted invoice is fetched fresh and then removed through the
        // /merchant/invoices/{id} route.
        await OpenAndDelete(ctx, dialogs, (await invoices.Get(new QueryInvoiceRequest(deleted))).Data!, null);

        Assert.Equal(new[] { graces, alans }.Order(), Ids(invoiceState.Value.Invoices));
        Assert.Equal([graces], Ids(customerState.Value.Invoices));
    }
}
