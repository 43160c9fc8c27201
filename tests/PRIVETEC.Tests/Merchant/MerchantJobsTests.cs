/*
 * Exercises the merchant jobs end to end against an in-process portal API, built once as a static
 * PortalApiFactory and shared with CardTransactionTests. Boarded signs an owner in, then uses
 * another factory client to create the business's merchant record and one terminal. Lightbox flows
 * call an interop's Initiate to get a session token, post a card with Card, and pass the gateway's
 * answer to the interop's approval method, which finishes the job. Screen builds the component
 * context those interops are resolved from, with handlers that show nothing and an initialised
 * Fluxor store.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Bunit;
using Fluxor;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Merchant.ElavonBatch;
using PRIVETEC.Shared.Client.Merchant.Installment;
using PRIVETEC.Shared.Client.Merchant.Invoices;
using PRIVETEC.Shared.Client.Merchant.Lightbox;
using PRIVETEC.Shared.Client.Merchant.Recurring;
using PRIVETEC.Shared.Client.Merchant.StoredCards;
using PRIVETEC.Shared.Client.Store;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Enums.Garridex;
using PRIVETEC.Shared.Merchant;
using PRIVETEC.Shared.Merchant.Batch;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact;
using PRIVETEC.Shared.Merchant.Customers.Contact.Email;
using PRIVETEC.Shared.Merchant.Installment;
using PRIVETEC.Shared.Merchant.Invoices;
using PRIVETEC.Shared.Merchant.Lightbox;
using PRIVETEC.Shared.Merchant.StoredCards;
using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Merchant;
using PRIVETEC.Shared.RazorLib.JsInterop;
using PRIVETEC.Tests.Api;
using Xunit;

namespace PRIVETEC.Tests.Merchant;

/// <summary>
/// The merchant screens' jobs through the project's own services, store and Lightbox interop classes
/// against the in-process API stand-in; the card window's post is made as the Lightbox stand-in makes it.
/// </summary>
[Collection(nameof(MerchantJobsTests))]
public class MerchantJobsTests
{
    /// <summary>
    /// Static, so one factory serves every test in this class and in CardTransactionTests.
    /// </summary>
    private static readonly PortalApiFactory Api = new();

    /// <summary>
    /// Implements both the snackbar error handler and the transaction response handler with empty
    /// methods. Results the services and interops report are therefore discarded rather than shown,
    /// and the tests check returned values and callbacks instead.
    /// </summary>
    private sealed class Quiet : ISnackbarErrorHandler, ITransactionResponseHandler
    {
        public void ShowResult<T>(IHttpResult<T> httpResult, string successMessage = null, bool showSuccess = true) { }
        public void ShowResult(IHttpResult httpResult, string successMessage = null, bool showSuccess = true) { }
        public void ShowResponse(ITransaction transaction, bool showSuccess = true) { }
        public void ShowResponse(TransactionResponseStatus? status, bool showSuccess = true) { }
    }

    /// <summary>A signed-in owner whose business the processor has boarded with one terminal.</summary>
    internal static async Task<(HttpClient Http, Guid Terminal)> Boarded(string email)
    {
        // SignedIn returns a client authenticated as the owner with this email.
        var http = await Api.SignedIn(email);
        // The business public id comes from data.publicId in the Business/Get response, and it
        // scopes the records created next.
        var business = (await http.GetFromJsonAsync<JsonObject>("Business/Get"))!["data"]!["publicId"]!.ToString();
        // The records are posted with a separate client from the factory, not the signed-in one.
        var root = Api.CreateClient();
        // The merchant record with the MID comes first. The terminal below names the same MID,
        // which the batch test later reads back.
        await root.PostAsJsonAsync($"/stand-in/records/Merchant?businessPId={business}", new { mid = "8012345678" });
        // The terminal response is JSON whose data array's first item carries the terminal's
        // publicId; only that first item is read.
        var terminal = await (await root.PostAsJsonAsync($"/stand-in/records/MerchantTerminal?businessPId={business}", new { mid = "8012345678", terminalName = "Front Desk" }))
            .Content.ReadFromJsonAsync<JsonObject>();
        // Guid.Parse throws if publicId is not a GUID, which fails the test during setup.
        return (http, Guid.Parse(terminal!["data"]![0]!["publicId"]!.ToString()));
    }

    /// <summary>What the Lightbox window does with the session token: posts the card and hands back the gateway's answer.</summary>
    internal static async Task<GenerateConvergeTokenResponse> Card(string token, string number = "4111111111111111") =>
        (await (await Api.CreateClient().PostAsJsonAsync("/converge/process", new Dictionary<string, string>
        {
            ["ssl_txn_auth_token"] = token, ["ssl_card_number"] = number, ["ssl_exp_date"] = "1230", ["ssl_cvv2cvc2"] = "123",
        })).Content.ReadFromJsonAsync<GenerateConvergeTokenResponse>())!;

    /// <summary>
    /// Builds a bUnit context holding what the Lightbox interops resolve. The HTTP services are
    /// bound to the client passed in, so that client decides who the interops act as: the signed-in
    /// owner, or Api.Api() for a customer paying a link.
    /// </summary>
    private static async Task<BunitContext> Screen(HttpClient http)
    {
        var ctx = new BunitContext();
        // Loose mode answers JS calls that have no setup with default results instead of throwing,
        // so interop code that calls into the browser runs without per-call setups.
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Services.AddMudServices();
        // One Quiet instance is registered, and both handler interfaces resolve to that same
        // object.
        ctx.Services.AddSingleton(new Quiet());
        ctx.Services.AddSingleton<ISnackbarErrorHandler>(sp => sp.GetRequiredService<Quiet>());
        ctx.Services.AddSingleton<ITransactionResponseHandler>(sp => sp.GetRequiredService<Quiet>());
        // The services are singletons, while the interops are transient. Each GetRequiredService
        // call therefore returns a fresh interop, which the two-pages test relies on to hold two
        // independent payments.
        ctx.Services.AddSingleton<ILightboxService>(new LightboxService(http));
        ctx.Services.AddSingleton<IStoredCardService>(new StoredCardService(http));
        ctx.Services.AddSingleton<IInvoicePaymentService>(new InvoicePaymentService(http));
        ctx.Services.AddSingleton<IInstallmentService>(new InstallmentService(http));
        ctx.Services.AddSingleton<IRecurringService>(new RecurringService(http));
        ctx.Services.AddTransient<LightboxStoredCardInterop>();
        ctx.Services.AddTransient<LightboxInvoiceInterop>();
        ctx.Services.AddTransient<LightboxInstallmentPaymentInterop>();
        // Fluxor scans the shared client library's assembly for its store features.
        ctx.Services.AddFluxor(o => o.ScanAssemblies(typeof(ISharedClientStoreMarker).Assembly));
        // The store is initialised here, because no rendered StoreInitializer component does it in
        // this context.
        await ctx.Services.GetRequiredService<IStore>().InitializeAsync();
        return ctx;
    }

    /// <summary>Fills the request's cardholder: Grace Hopper, 2 Navy Way, Arlington, Texas 22201.</summary>
    internal static T Holder<T>(T request) where T : class
    {
        // Dynamic lets one helper fill any request type that has these properties. A type lacking
        // one throws RuntimeBinderException when the property is assigned, not at compile time.
        dynamic r = request;
        r.FirstName = "Grace"; r.LastName = "Hopper"; r.Email = "grace@example.com";
        r.Street1 = "2 Navy Way"; r.City = "Arlington"; r.Zipcode = "22201"; r.State = USState.TX;
        return request;
    }

    /// <summary>
    /// Assigns into PrimaryEmail, PrimaryPhone and PrimaryAddress directly, so the request must
    /// create those objects when it is constructed.
    /// </summary>
    private static async Task<Customer> NewCustomer(HttpClient http, bool isBusiness = false)
    {
        var request = new CreateCustomerRequest { Name = "Grace Hopper", IsBusiness = isBusiness };
        request.PrimaryEmail.Email = "grace@example.com";
        request.PrimaryPhone.Phone = "512 555 0123";
        request.PrimaryAddress.Street1 = "2 Navy Way"; request.PrimaryAddress.City = "Arlington";
        request.PrimaryAddress.Zipcode = "22201"; request.PrimaryAddress.State = USState.TX;
        // Data! assumes the add succeeded.
        return (await new CustomerService(http).Add(request)).Data!;
    }

    /// <summary>A contact of the customer, with a primary email, phone and address.</summary>
    private static async Task<CustomerContact> NewContact(HttpClient http, Customer customer)
    {
        // The nullable Primary objects are dereferenced with !, so the contact request is expected
        // to create them.
        var add = new CreateCustomerContactRequest { CustomerPId = customer.PublicId, FirstName = "Ada", LastName = "Byron" };
        add.PrimaryEmail!.Email = "ada@example.com";
        add.PrimaryPhone!.Phone = "512 555 0100";
        add.PrimaryAddress!.Street1 = "1 Main St"; add.PrimaryAddress.City = "Austin"; add.PrimaryAddress.Zipcode = "78701"; add.PrimaryAddress.State = USState.TX;
        return (await new CustomerContactService(http).Add(add)).Data!;
    }

    // /merchant/onboard: the merchant application is saved and read back.
    [Fact]
    public async Task A_merchant_application_is_saved_and_shown_again()
    {
        // The terminal is not needed; boarding only provides a signed-in business.
        var (http, _) = await Boarded("onboard@example.com");
        var service = new MerchantApplicationService(http);
        // The application starts as NotSubmitted with only its city set, which is the single field
        // read back.
        var application = new MerchantApplication { Status = MerchantApplicationStatus.NotSubmitted };
        application.Address.City = "Austin";

        // Create's result is not checked; the listing below checks it instead.
        await service.Create(application);
        var listed = (await service.GetAll()).Data!;

        // Single also proves the business has exactly one application after one Create.
        Assert.Equal("Austin", Assert.Single(listed).Address.City);
    }

    // /merchant/customers/{id}: a business customer's contact with a second email made primary;
    // the first, no longer primary, can then be deleted.
    [Fact]
    public async Task A_contacts_email_is_made_primary_and_the_other_deleted()
    {
        var (http, _) = await Boarded("contacts@example.com");
        var customer = await NewCustomer(http, isBusiness: true);
        var contacts = new CustomerContactService(http);
        var emails = new CustomerContactEmailService(http);
        var contact = await NewContact(http, customer);

        // Adds a second email to a contact that until now has only its primary one.
        var second = (await emails.Add(new CreateCustomerContactEmailRequest { ContactPId = contact.PublicId, Email = "lovelace@example.com" })).Data!;
        // Deleting the email while it is still primary is expected to fail; the result is asserted
        // below.
        var refused = await emails.Delete(new DeleteCustomerContactEmailRequest(contact.PublicId, contact.PrimaryEmail!.PublicId));
        await emails.SetPrimary(new SetPrimaryCustomerContactEmailRequest(contact.PublicId, second.PublicId));
        // The original email, no longer primary, is deleted using the id held from the contact as
        // first created.
        await emails.Delete(new DeleteCustomerContactEmailRequest(contact.PublicId, contact.PrimaryEmail.PublicId));

        Assert.False(refused.Succeeded);
        // After the delete only the new address remains, and it is primary.
        var listed = Assert.Single((await contacts.Query(new QueryCustomerContactsRequest(customer.PublicId))).Data!);
        Assert.Equal("lovelace@example.com", Assert.Single(listed.Emails).Email);
        Assert.True(listed.Emails[0].IsPrimary);
    }

    /// <summary>A pending invoice of 3 x $50 at 10% tax, its payment link got.</summary>
    private static async Task<(HttpClient Http, Invoice Invoice)> PendingInvoice(string email)
    {
        var (http, terminal) = await Boarded(email);
        var customer = await NewCustomer(http);
        var invoices = new InvoiceService(http);
        // The invoice is created empty for the terminal and customer, then filled and sent back
        // with Update.
        var invoice = (await invoices.Add(new CreateInvoiceRequest(terminal, customer.PublicId))).Data!;
        // One line of 3 units at 50 with 10% tax gives a subtotal of 3 × 50 = 150 and tax of 150 ×
        // 10% = 15, so a total of 165. Payment and the later asserts use these amounts.
        invoice.LineItems.Add(new InvoiceLineItem { UnitDescription = "Consulting", Units = 3, UnitPrice = 50m, TaxPercent = 10m });
        invoice.DueDate = DateTime.Today.AddDays(14);
        await invoices.Update(invoice);
        // The payment link is requested as the page flow does; its response is not inspected.
        await invoices.GetPaymentLink(new InvoicePaymentLinkRequest(invoice.PublicId));
        return (http, invoice);
    }

    /// <summary>What the payment page asks the Lightbox for: the invoice's $150 and $15 tax, paid by Grace Hopper.</summary>
    private static InvoicePaymentTokenRequest Payment(Invoice invoice)
    {
        var request = new InvoicePaymentTokenRequest { InvoicePId = invoice.PublicId };
        // Holder fills the nested Lightbox request in place, so its return value is not needed.
        Holder(request.LightboxTokenRequest);
        request.LightboxTokenRequest.InvoiceNumber = invoice.InvoiceNumber.ToString();
        // These amounts are written here rather than read from the invoice, so they must match
        // PendingInvoice's line: 150 before tax and 15 tax.
        request.LightboxTokenRequest.Amount = 150m;
        request.LightboxTokenRequest.SalesTax = 15m;
        request.LightboxTokenRequest.TransactionType = TransactionType.Sale;
        return request;
    }

    /// <summary>The pending invoice, paid by its customer through the Lightbox.</summary>
    internal static async Task<(HttpClient Http, Invoice Invoice, HttpResult<InvoicePaymentResponse>? Paid)> PaidInvoice(string email)
    {
        var (http, invoice) = await PendingInvoice(email);

        // The customer opens the link without signing in.
        await using var ctx = await Screen(Api.Api());
        // paid captures the result the interop reports through its callback, and it stays null if
        // none is reported.
        HttpResult<InvoicePaymentResponse>? paid = null;
        var pay = ctx.Services.GetRequiredService<LightboxInvoiceInterop>();
        // Initiate takes the payment request, a result callback and an overlay callback (ignored
        // here), and returns the Lightbox session token in Data.Token.
        var token = await pay.Initiate(Payment(invoice), r => paid = r, _ => { });
        // InvoiceApproved turns the gateway's answer for the posted card into the invoice payment,
        // setting paid through the callback.
        await pay.InvoiceApproved(await Card(token.Data!.Token));
        // The invoice is read again with the owner's client, so the caller sees its status and
        // TransactionId after payment.
        return (http, (await new InvoiceService(http).Get(new QueryInvoiceRequest(invoice.PublicId))).Data!, paid);
    }

    // /pay-invoice/{id}: the customer pays through the Lightbox; the invoice is paid with the
    // transaction the gateway recorded.
    [Fact]
    public async Task An_invoice_paid_through_the_lightbox_is_paid_with_its_transaction()
    {
        var (http, invoice, paid) = await PaidInvoice("invoice@example.com");

        Assert.Equal(TransactionResponseStatus.Approved, paid!.Data!.Status);
        Assert.Equal(InvoiceStatus.Paid, invoice.Status);
        var recorded = Assert.Single((await new PRIVETEC.Shared.Client.Merchant.Transactions.TransactionService(http)
            .Query(new QueryTransactionsRequest { TransactionId = invoice.TransactionId })).Data!);
        // 165 is the line's 150 plus its 15 tax, recorded as one transaction under the invoice's
        // TransactionId.
        Assert.Equal(165m, recorded.TotalAmount);
    }

    // /merchant/installments: the card the Lightbox tokenised carries a new installment plan.
    [Fact]
    public async Task An_installment_plan_is_created_on_the_lightboxs_card_token()
    {
        var (http, terminal) = await Boarded("installment@example.com");
        await using var ctx = await Screen(http);
        var interop = ctx.Services.GetRequiredService<LightboxInstallmentPaymentInterop>();
        // Holder fills the cardholder on the plan request itself: 100 over 3 monthly installments,
        // the first a week out.
        var request = Holder(new CreateInstallmentPaymentRequest
        {
            TerminalPId = terminal, InvoiceNumber = "INV-1", Amount = 100m, TotalInstallments = 3,
            BillingCycle = BillingCyclePeriod.Monthly, NextPaymentDate = DateTime.Today.AddDays(7),
        });

        // For this interop token.Data is the token string itself, whereas the invoice interop
        // returns an object with a Token property.
        var token = await interop.Initiate(request, _ => { }, _ => { });
        // OnApproved passes the card's gateway answer, and the plan is created on that card token.
        await interop.OnApproved(await Card(token.Data!));

        var plan = Assert.Single((await new InstallmentService(http).Query(new QueryInstallmentPaymentsRequest())).Data!);
        Assert.Equal(3, plan.TotalInstallments);
        // The masked card ends with the posted number's last four digits.
        Assert.EndsWith("1111", plan.MaskedCard);
    }

    // /merchant/cards: a card stored through the Lightbox is listed, then deleted.
    [Fact]
    public async Task A_card_stored_through_the_lightbox_is_listed_and_deleted()
    {
        var (http, terminal) = await Boarded("cards@example.com");
        await using var ctx = await Screen(http);
        var interop = ctx.Services.GetRequiredService<LightboxStoredCardInterop>();
        HttpResult<StoredCard>? added = null;

        // The result callback sets added when the interop stores the card.
        var token = await interop.Initiate(Holder(new LightboxTokenRequest { TransactionType = TransactionType.CCGetToken, TerminalPId = terminal, InvoiceNumber = "CARD-1" }), r => added = r, _ => { });
        // A different card number is posted here, and the listing is expected to report its brand
        // as Mastercard.
        await interop.OnApproved(await Card(token.Data!, "5555555555554444"));
        var cards = new StoredCardService(http);
        var listed = Assert.Single((await cards.Query(new QueryStoredCardsRequest())).Data!);
        // Deletion names both the card and its terminal.
        await cards.Delete(new DeleteStoredCardRequest(listed.PublicId, terminal));

        Assert.True(added!.Succeeded);
        Assert.Equal(CardBrand.Mastercard, listed.CardBrand);
        Assert.Empty((await cards.Query(new QueryStoredCardsRequest())).Data!);
    }

    // /merchant/reports: the paid invoice settles in that day's batch of the terminal's MID, which
    // opens by its id.
    [Fact]
    public async Task The_paid_invoice_settles_in_the_days_batch()
    {
        var (http, _, _) = await PaidInvoice("reports@example.com");
        var batches = new ElavonBatchService(http);

        // After one paid invoice the business has exactly one batch. GetAll's summary carries its
        // amount, while Get by PublicId returns its MID and transactions.
        var batch = Assert.Single((await batches.GetAll(new BatchesRequest())).Data!);
        var opened = (await batches.Get(batch.PublicId)).Data!;

        Assert.Equal(165m, batch.BatchAmount);
        // This is the MID that Boarded gave the merchant record and its terminal.
        Assert.Equal("8012345678", opened.MID);
        Assert.Equal(165m, Assert.Single(opened.Transactions).Amount);
    }

    // /merchant/installments: SUBMIT PAYMENT charges the plan's card as a sale and moves the plan on a
    // month; UPDATE with the Billing Cycle "Suspended" keeps it.
    [Fact]
    public async Task A_plans_payment_is_a_sale_that_moves_it_on_and_an_update_suspends_it()
    {
        var (http, terminal) = await Boarded("plan-submit@example.com");
        await using var ctx = await Screen(http);
        var interop = ctx.Services.GetRequiredService<LightboxInstallmentPaymentInterop>();
        // first is kept so the expected next date can be derived as first.AddMonths(1).
        var first = DateTime.Today.AddDays(7);
        // Amount 100 plus SalesTax 8 gives the 108 that one installment charges.
        var token = await interop.Initiate(Holder(new CreateInstallmentPaymentRequest
        {
            TerminalPId = terminal, InvoiceNumber = "INV-2", Amount = 100m, SalesTax = 8m, TotalInstallments = 3,
            BillingCycle = BillingCyclePeriod.Monthly, NextPaymentDate = first,
        }), _ => { }, _ => { });
        await interop.OnApproved(await Card(token.Data!));
        var plans = new InstallmentService(http);
        var plan = Assert.Single((await plans.Query(new QueryInstallmentPaymentsRequest())).Data!);

        // Submit charges one installment and returns the plan as it now stands, with one
        // installment completed and the next date a month later.
        var submitted = (await plans.Submit(new SubmitInstallmentPaymentRequest(plan.PublicId))).Data!;
        // The update request is built from the plan returned by Submit, so it carries the moved
        // date and count; only the cycle and invoice number change.
        var update = submitted.UpdateRequest();
        update.BillingCycle = BillingCyclePeriod.Suspended;
        update.InvoiceNumber = "INV-3";
        await plans.Update(update);

        // Single shows this business has exactly one transaction, the one Submit charged; creating
        // the plan added none.
        var sale = Assert.Single((await new PRIVETEC.Shared.Client.Merchant.Transactions.TransactionService(http).Query(new QueryTransactionsRequest())).Data!);
        Assert.Equal(108m, sale.TotalAmount);
        Assert.Equal(1, submitted.CompletedInstallments);
        Assert.Equal(first.AddMonths(1), submitted.NextPaymentDate);
        // Read back with Get after Update, the plan's cycle is Suspended.
        Assert.Equal(BillingCyclePeriod.Suspended, (await plans.Get(new QueryInstallmentPaymentRequest(plan.PublicId))).Data!.BillingCycle);
    }

    // /merchant/reports/transactions and batches: a chargeback on the paid invoice's sale is listed
    // among the transactions and in a chargeback batch.
    [Fact]
    public async Task A_chargeback_is_listed_in_the_transactions_report_and_a_chargeback_batch()
    {
        var (http, invoice, _) = await PaidInvoice("chargeback-report@example.com");
        var business = (await http.GetFromJsonAsync<JsonObject>("Business/Get"))!["data"]!["publicId"]!.ToString();
        // A chargeback record for the invoice's transaction is created through a factory client,
        // with a reason code and description and marked not reversed.
        await Api.CreateClient().PostAsJsonAsync($"/stand-in/records/Chargeback?businessPId={business}",
            new { transactionId = invoice.TransactionId, reasonCode = "10.4", reasonDescription = "Fraud", reversed = false });

        var transactions = (await new ElavonBatchTransactionService(http).GetAll(new TransactionsRequest())).Data!;
        var batches = (await new ElavonBatchService(http).GetAll(new BatchesRequest())).Data!;

        // The chargeback appears as the negative of the 165 sale, both in the transactions list
        // and in the batch of BatchType C. Each Single with a predicate also proves there is
        // exactly one.
        Assert.Equal(-165m, Assert.Single(transactions, t => t.IsChargeback).Amount);
        Assert.Equal(-165m, Assert.Single(batches, b => b.BatchType == BatchType.C).Transactions.Single(t => t.IsChargeback).Amount);
    }

    // /merchant/customers/{id}: a phone changed in Edit Mode stands, on a contact and on the customer.
    [Fact]
    public async Task A_phone_edited_on_a_contact_and_on_the_customer_stands()
    {
        var (http, _) = await Boarded("contact-edit@example.com");
        var customer = await NewCustomer(http, isBusiness: true);
        var contacts = new CustomerContactService(http);
        var contact = await NewContact(http, customer);

        // UpdateRequest builds the edit from the contact as created. Its first phone is the
        // primary phone NewContact set, as the assert on PrimaryPhone shows.
        var editContact = contact.UpdateRequest();
        editContact.Phones[0].Phone = "512 555 0199";
        await contacts.Update(editContact);
        var editCustomer = customer.UpdateRequest();
        editCustomer.Phones![0].Phone = "512 555 0142";
        await new CustomerService(http).Update(editCustomer);

        // Reading the customer back also returns its contacts, so one Get checks both edits.
        var read = (await new CustomerService(http).Get(new QueryCustomerRequest(customer.PublicId))).Data!;
        Assert.Equal("512 555 0142", read.PrimaryPhone!.Phone);
        Assert.Equal("512 555 0199", Assert.Single(read.Contacts).PrimaryPhone!.Phone);
    }

    // 10. /pay-invoice/{id} open on two pages: the invoice is paid on one, so the other's payment is
    // refused, and that page is told and its overlay cleared.
    [Fact]
    public async Task A_payment_of_an_invoice_paid_on_another_page_is_refused_and_the_page_told()
    {
        // Only the invoice is needed, so the owner's client is discarded.
        var (_, invoice) = await PendingInvoice("invoice-twice@example.com");
        // Both pages share one context built on Api.Api(), as in PaidInvoice.
        await using var ctx = await Screen(Api.Api());
        var first = ctx.Services.GetRequiredService<LightboxInvoiceInterop>();
        // Because the interop is registered as transient, this is a second, separate instance,
        // standing for the second page.
        var second = ctx.Services.GetRequiredService<LightboxInvoiceInterop>();
        HttpResult<InvoicePaymentResponse>? refused = null;
        // overlay records every value the second page's overlay callback receives, in order.
        var overlay = new List<bool>();

        // Both tokens are obtained before either payment, so both pages hold a live session for
        // the same invoice.
        var firstToken = await first.Initiate(Payment(invoice), _ => { }, _ => { });
        var secondToken = await second.Initiate(Payment(invoice), r => refused = r, overlay.Add);
        await first.InvoiceApproved(await Card(firstToken.Data!.Token));
        // The second page's payment comes after the invoice has been paid on the first.
        await second.InvoiceApproved(await Card(secondToken.Data!.Token));

        Assert.False(refused!.Succeeded);
        // The overlay is shown (true) while the second payment is submitted, then cleared (false)
        // after the refusal.
        Assert.Equal([true, false], overlay);
    }
}
