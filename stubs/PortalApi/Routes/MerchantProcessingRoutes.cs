// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Enums.Garridex;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant;
using PRIVETEC.Shared.Merchant.Analytics.CardBrandBreakdown;
using PRIVETEC.Shared.Merchant.Analytics.ChargebackResolutionBreakdown;
using PRIVETEC.Shared.Merchant.Analytics.WeeklySalesBreakdown;
using PRIVETEC.Shared.Merchant.Batch;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact;
using PRIVETEC.Shared.Merchant.Customers.Contact.Address;
using PRIVETEC.Shared.Merchant.Customers.Contact.Email;
using PRIVETEC.Shared.Merchant.Customers.Contact.Phone;
using PRIVETEC.Shared.Merchant.Installment;
using PRIVETEC.Shared.Merchant.Invoices;
using PRIVETEC.Shared.Merchant.Lightbox;
using PRIVETEC.Shared.Merchant.Preauth;
using PRIVETEC.Shared.Merchant.Recurring;
using PRIVETEC.Shared.Merchant.StoredCards;
using PRIVETEC.Shared.Merchant.Transactions;

namespace PortalApi.Routes;

// Stand-in for the card processor (Elavon's Converge gateway and its settlement reports) behind the
// portal's merchant-services API, which can't be had here. A merchant and its terminals are what the
// processor's boarding puts in: POST /stand-in/records/Merchant?businessPId=... (which turns merchant
// services on for the business) and /stand-in/records/MerchantTerminal?businessPId=... .
//
// What it does, all in memory:
// - Lightbox/Sale, /Preauthorize, /Token and InvoicePayment/Token hand out a one-time session token for
//   the request; the Lightbox stand-in (stubs/BrowserSdks/wwwroot/converge-lightbox.js) posts the card
//   with it to /converge/process. There a card is approved when its number passes the Luhn check and its
//   expiry (MMYY) has not passed; no card network is asked. An approved card gets a card token; a sale or
//   pre-authorisation is recorded as a transaction of the request's terminal and customer.
// - Stored cards, invoices (paid with a card token), instalment and recurring plans (kept with their
//   schedule; Submit charges the plan's card as a sale and moves it to its next payment date by its
//   billing cycle; no scheduler charges them later) and customer contacts are kept per business.
// - Batches are the approved sales and returns of one merchant id (MID) on one UTC day; chargebacks are
//   what the card network would report: POST /stand-in/records/Chargeback?businessPId=... with
//   {transactionId, reasonCode, reasonDescription, reversed}, listed among the transactions and in
//   chargeback batches. Reports and analytics are computed from these.
public class MerchantBook
{
    public record Session(Guid BusinessPId, TransactionType Type, LightboxTokenRequest Request);

    /// <summary>A card the gateway tokenised: what its token stands for.</summary>
    public record Card(Guid BusinessPId, string Masked, DateTime Expiration, CardBrand Brand, CardType Type, LightboxTokenRequest Holder);

    /// <summary>A recorded transaction, with the terminal, customer and merchant it belongs to.</summary>
    public class Recorded : ConvergeTransaction
    {
        public Guid BusinessPId { get; set; }
        public Guid? TerminalPId { get; set; }
        public Guid? CustomerPId { get; set; }
        public string? Mid { get; set; }
        /// <summary>The sale a return credits.</summary>
        public string? ReturnOf { get; set; }
    }

    public Dictionary<string, Session> Sessions { get; } = new();
    public Dictionary<string, Card> Cards { get; } = new();
    public List<Recorded> Transactions { get; } = new();
    public Dictionary<Guid, StoredCard> StoredCards { get; } = new();
    public Dictionary<Guid, (Guid BusinessPId, Invoice Invoice)> Invoices { get; } = new();
    public Dictionary<Guid, InstallmentPayment> Installments { get; } = new();
    public Dictionary<Guid, RecurringPayment> Recurrings { get; } = new();
    /// <summary>The highest invoice number each business has had (deleted invoices included).</summary>
    public Dictionary<Guid, int> LastInvoiceNumbers { get; } = new();
}

public static class MerchantProcessingRoutes
{
    public static void Map(WebApplication app, RouteGroupBuilder api)
    {
        MapContacts(api);
        MapGateway(app, api);
        MapStoredCards(api);
        MapCardTransactions(app, api);
        MapInvoices(api);
        MapPlans(api);
        MapReports(api);
    }

    // ---------- helpers ----------

    private static IResult Signed(HttpContext context, PortalStore store, Func<Guid, IResult> answer)
    {
        var me = SignedInUser.Of(context);
        if (me?.Profile.BusinessPId is not { } business) return Answers.Unauthorized();
        lock (store.Gate) return answer(business);
    }

    private static MerchantBook Book(HttpContext context) => context.RequestServices.GetRequiredService<MerchantBook>();

    private static JsonObject? Terminal(PortalStore store, Guid business, Guid? terminalPId) =>
        terminalPId is null ? null : store.Collection($"{business}/MerchantTerminal").GetValueOrDefault(terminalPId.ToString()!);

    private static Guid MerchantOf(PortalStore store, Guid business, string? mid) =>
        store.Collection($"{business}/Merchant").Values
            .Where(m => mid is null || m["mid"]?.ToString() == mid)
            .Select(m => Guid.TryParse(m["publicId"]?.ToString(), out var id) ? id : Guid.Empty)
            .FirstOrDefault();

    private static Customer? CustomerOf(PortalStore store, Guid business, Guid? customerPId) =>
        customerPId is { } id && store.Customers.TryGetValue(business, out var customers) ? customers.GetValueOrDefault(id) : null;

    private static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16));

    /// <summary>A stable id for the batch of one MID on one day.</summary>
    private static Guid BatchId(string? mid, DateTime day) =>
        new(MD5.HashData(Encoding.UTF8.GetBytes($"{mid}|{day:yyyy-MM-dd}")));

    // ---------- customer contacts (kept in Customer.Contacts) ----------

    private static void MapContacts(RouteGroupBuilder api)
    {
        IResult WithCustomer(HttpContext context, PortalStore store, Guid? customerPId, Func<Customer, IResult> answer) =>
            Signed(context, store, business => CustomerOf(store, business, customerPId) is { } customer ? answer(customer) : Answers.NotFound("The customer"));

        IResult WithContact(HttpContext context, PortalStore store, Guid? contactPId, Func<CustomerContact, IResult> answer) =>
            Signed(context, store, business =>
                (store.Customers.GetValueOrDefault(business)?.Values.AsEnumerable() ?? []).SelectMany(c => c.Contacts).FirstOrDefault(c => c.PublicId == contactPId) is { } contact
                    ? answer(contact) : Answers.NotFound("The contact"));

        api.MapPost("CustomerContact/Add", (CreateCustomerContactRequest request, HttpContext context, PortalStore store) =>
            WithCustomer(context, store, request.CustomerPId, customer =>
            {
                var errors = Checks.Fluent(request.ValidationResult);
                if (errors.Count > 0) return Answers.BadRequest("The contact has errors", errors);
                var contact = new CustomerContact { PublicId = Guid.NewGuid(), CustomerPId = customer.PublicId, FirstName = request.FirstName, LastName = request.LastName, IsPrimary = customer.Contacts.Count == 0 };
                if (!string.IsNullOrWhiteSpace(request.PrimaryEmail?.Email))
                    contact.Emails.Add(new CustomerContactEmail { PublicId = Guid.NewGuid(), ContactPId = contact.PublicId, IsPrimary = true, Email = request.PrimaryEmail.Email });
                if (!string.IsNullOrWhiteSpace(request.PrimaryPhone?.Phone))
                    contact.Phones.Add(new CustomerContactPhone { PublicId = Guid.NewGuid(), ContactPId = contact.PublicId, IsPrimary = true, Phone = request.PrimaryPhone.Phone });
                if (!string.IsNullOrWhiteSpace(request.PrimaryAddress?.Street1))
                {
                    request.PrimaryAddress.PublicId = Guid.NewGuid();
                    request.PrimaryAddress.ContactPId = contact.PublicId;
                    request.PrimaryAddress.IsPrimary = true;
                    contact.Addresses.Add(request.PrimaryAddress);
                }
                customer.Contacts.Add(contact);
                return Answers.Ok(contact);
            }));

        api.MapPost("CustomerContact/Get", (QueryCustomerContactRequest request, HttpContext context, PortalStore store) =>
            WithContact(context, store, request.ContactPId, Answers.Ok));

        api.MapPost("CustomerContact/Query", (QueryCustomerContactsRequest request, HttpContext context, PortalStore store) =>
            WithCustomer(context, store, request.CustomerPId, customer => Answers.Ok(customer.Contacts)));

        api.MapPost("CustomerContact/Update", (UpdateCustomerContactRequest request, HttpContext context, PortalStore store) =>
            WithContact(context, store, request.PublicId, contact =>
            {
                var errors = Checks.Fluent(request.ValidationResult);
                if (errors.Count > 0) return Answers.BadRequest("The contact has errors", errors);
                contact.FirstName = request.FirstName;
                contact.LastName = request.LastName;
                contact.Emails = request.Emails;
                contact.Phones = request.Phones;
                contact.Addresses = request.Addresses;
                return Answers.Ok(contact);
            }));

        api.MapPost("CustomerContact/SetPrimary", (SetPrimaryCustomerContactRequest request, HttpContext context, PortalStore store) =>
            WithCustomer(context, store, request.CustomerPId, customer =>
            {
                if (customer.Contacts.All(c => c.PublicId != request.ContactPId)) return Answers.NotFound("The contact");
                foreach (var contact in customer.Contacts) contact.IsPrimary = contact.PublicId == request.ContactPId;
                return Answers.Ok(customer.Contacts);
            }));

        api.MapPost("CustomerContact/Delete", (DeleteCustomerContactRequest request, HttpContext context, PortalStore store) =>
            WithCustomer(context, store, request.CustomerPId, customer =>
            {
                var contact = customer.Contacts.FirstOrDefault(c => c.PublicId == request.ContactPId);
                if (contact is null) return Answers.NotFound("The contact");
                if (contact.IsPrimary && customer.Contacts.Count > 1) return Answers.BadRequest("Make another contact primary before deleting this one");
                customer.Contacts.Remove(contact);
                return Answers.Ok();
            }));

        MapContactDetail<CustomerContactEmail, CreateCustomerContactEmailRequest, UpdateCustomerContactEmailRequest, SetPrimaryCustomerContactEmailRequest, DeleteCustomerContactEmailRequest>(
            api, "CustomerContactEmail", WithContact, c => c.Emails, e => e.PublicId, (e, p) => e.IsPrimary = p, e => e.IsPrimary,
            r => (r.ContactPId, new CustomerContactEmail { Email = r.Email }), r => (r.ContactPId, r.ContactEmailPId), (e, r) => e.Email = r.Email,
            r => (r.ContactPId, r.ContactEmailPId), r => (r.ContactPId, r.ContactEmailPId), (e, id, contact) => { e.PublicId = id; e.ContactPId = contact; });

        MapContactDetail<CustomerContactPhone, CreateCustomerContactPhoneRequest, UpdateCustomerContactPhoneRequest, SetPrimaryCustomerContactPhoneRequest, DeleteCustomerContactPhoneRequest>(
            api, "CustomerContactPhone", WithContact, c => c.Phones, p => p.PublicId, (p, v) => p.IsPrimary = v, p => p.IsPrimary,
            r => (r.ContactPId, new CustomerContactPhone { Phone = r.Phone }), r => (r.ContactPId, r.ContactPhonePId), (p, r) => p.Phone = r.Phone,
            r => (r.ContactPId, r.ContactPhonePId), r => (r.ContactPId, r.ContactPhonePId), (p, id, contact) => { p.PublicId = id; p.ContactPId = contact; });

        MapContactDetail<CustomerContactAddress, CreateCustomerContactAddressRequest, UpdateCustomerContactAddressRequest, SetPrimaryCustomerContactAddressRequest, DeleteCustomerContactAddressRequest>(
            api, "CustomerContactAddress", WithContact, c => c.Addresses, a => a.PublicId, (a, v) => a.IsPrimary = v, a => a.IsPrimary,
            r => (r.ContactPId, new CustomerContactAddress { Street1 = r.Street1, Street2 = r.Street2, City = r.City, Zipcode = r.Zipcode, State = r.State, Country = r.Country }),
            r => (r.ContactPId, r.ContactAddressPId),
            (a, r) => { a.Street1 = r.Street1; a.Street2 = r.Street2; a.City = r.City; a.Zipcode = r.Zipcode; a.State = r.State; a.Country = r.Country; },
            r => (r.ContactPId, r.ContactAddressPId), r => (r.ContactPId, r.ContactAddressPId), (a, id, contact) => { a.PublicId = id; a.ContactPId = contact; });
    }

    /// <summary>Add, Update, SetPrimary and Delete of one kind of a contact's details; the first one added is primary.</summary>
    private static void MapContactDetail<TItem, TCreate, TUpdate, TSetPrimary, TDelete>(RouteGroupBuilder api, string controller,
        Func<HttpContext, PortalStore, Guid?, Func<CustomerContact, IResult>, IResult> withContact,
        Func<CustomerContact, List<TItem>> list, Func<TItem, Guid?> id, Action<TItem, bool> setPrimary, Func<TItem, bool> isPrimary,
        Func<TCreate, (Guid? Contact, TItem Item)> create, Func<TUpdate, (Guid? Contact, Guid? Item)> updateTarget, Action<TItem, TUpdate> update,
        Func<TSetPrimary, (Guid? Contact, Guid? Item)> primaryTarget, Func<TDelete, (Guid? Contact, Guid? Item)> deleteTarget,
        Action<TItem, Guid?, Guid?> setIds)
    {
        api.MapPost($"{controller}/Add", (TCreate request, HttpContext context, PortalStore store) =>
        {
            var (contactId, item) = create(request);
            return withContact(context, store, contactId, contact =>
            {
                setIds(item, Guid.NewGuid(), contact.PublicId);
                setPrimary(item, list(contact).Count == 0);
                list(contact).Add(item);
                return Answers.Ok(item);
            });
        });
        api.MapPost($"{controller}/Update", (TUpdate request, HttpContext context, PortalStore store) =>
        {
            var (contactId, itemId) = updateTarget(request);
            return withContact(context, store, contactId, contact =>
            {
                var item = list(contact).FirstOrDefault(x => id(x) == itemId);
                if (item is null) return Answers.NotFound("The contact detail");
                update(item, request);
                return Answers.Ok(item);
            });
        });
        api.MapPost($"{controller}/SetPrimary", (TSetPrimary request, HttpContext context, PortalStore store) =>
        {
            var (contactId, itemId) = primaryTarget(request);
            return withContact(context, store, contactId, contact =>
            {
                if (!list(contact).Any(x => id(x) == itemId)) return Answers.NotFound("The contact detail");
                foreach (var item in list(contact)) setPrimary(item, id(item) == itemId);
                return Answers.Ok(list(contact));
            });
        });
        api.MapPost($"{controller}/Delete", (TDelete request, HttpContext context, PortalStore store) =>
        {
            var (contactId, itemId) = deleteTarget(request);
            return withContact(context, store, contactId, contact =>
            {
                var item = list(contact).FirstOrDefault(x => id(x) == itemId);
                if (item is null) return Answers.NotFound("The contact detail");
                if (isPrimary(item) && list(contact).Count > 1) return Answers.BadRequest("Make another one primary before deleting this one");
                list(contact).Remove(item);
                return Answers.Ok();
            });
        });
    }

    // ---------- the gateway: session tokens, the Lightbox's card post, transactions ----------

    private static void MapGateway(WebApplication app, RouteGroupBuilder api)
    {
        IResult Open(LightboxTokenRequest request, TransactionType type, HttpContext context, PortalStore store) =>
            Signed(context, store, business =>
            {
                // The plans' TokenRequest() leaves the type out: on Lightbox/Token the route names it.
                if (type == TransactionType.CCGetToken) request.TransactionType ??= type;
                var errors = Checks.Fluent(request.ValidationResult);
                if (errors.Count > 0) return Answers.BadRequest("The payment request has errors", errors);
                if (Terminal(store, business, request.TerminalPId) is null) return Answers.NotFound("The terminal");
                var token = NewToken();
                Book(context).Sessions[token] = new MerchantBook.Session(business, type, request);
                return Answers.Ok(token);
            });

        api.MapPost("Lightbox/Sale", (LightboxTokenRequest request, HttpContext context, PortalStore store) => Open(request, TransactionType.CCSale, context, store));
        api.MapPost("Lightbox/Preauthorize", (LightboxTokenRequest request, HttpContext context, PortalStore store) => Open(request, TransactionType.CCAuthOnly, context, store));
        api.MapPost("Lightbox/Token", (LightboxTokenRequest request, HttpContext context, PortalStore store) => Open(request, TransactionType.CCGetToken, context, store));

        // The Lightbox stand-in posts {ssl_txn_auth_token, ssl_card_number, ssl_exp_date, ssl_cvv2cvc2}
        // and reads the gateway's ssl_ answer.
        app.MapPost("/converge/process", (Dictionary<string, string?> form, HttpContext context, PortalStore store) =>
        {
            var book = Book(context);
            lock (store.Gate)
            {
                // A session stays open through declines, so the cardholder can try another card; an approval closes it.
                if (form.GetValueOrDefault("ssl_txn_auth_token") is not { } token || !book.Sessions.TryGetValue(token, out var session))
                    return Results.Json(new GenerateConvergeTokenResponse { ResultMessage = "The payment session is not valid" }, Json.Options);
                var request = session.Request;
                var answer = new GenerateConvergeTokenResponse
                {
                    Email = request.Email, FirstName = request.FirstName, LastName = request.LastName, Street1 = request.Street1, Street2 = request.Street2,
                    City = request.City, State = request.State, ZipCode = request.Zipcode, Country = request.Country,
                };
                var card = ReadCard(form.GetValueOrDefault("ssl_card_number"), form.GetValueOrDefault("ssl_exp_date"), form.GetValueOrDefault("ssl_cvv2cvc2"));
                if (card.Error is not null)
                {
                    answer.ResultMessage = "DECLINED";
                    answer.Response = card.Error;
                    return Results.Json(answer, Json.Options);
                }
                book.Sessions.Remove(token);
                answer.ResultMessage = TransactionExtensions.APPROVAL;
                answer.MaskedCardNumber = card.Masked;
                answer.ExpirationDate = card.Expiration;
                answer.CardBrand = card.Brand;
                // Every approved card is reported as a credit card, and its token and any recorded
                // transaction carry that type. A real gateway tells debit, prepaid and credit
                // cards apart by the card's issuer range.
                answer.CardType = CardType.CreditCard;
                // AVS and CVV results are always a full match here ("Y" and "M"), and Record sets
                // the same pair on every transaction. A real gateway passes on what the issuer
                // checked, which can be a partial match, a mismatch or no check at all.
                answer.AvsResponse = "Y";
                answer.CvvResponse = "M";
                if (request.GetToken || session.Type == TransactionType.CCGetToken)
                {
                    answer.Token = NewToken()[..16];
                    answer.Response = "SUCCESS";
                    book.Cards[answer.Token] = new MerchantBook.Card(session.BusinessPId, card.Masked!, card.Expiration, card.Brand, CardType.CreditCard, request);
                }
                if (session.Type != TransactionType.CCGetToken)
                {
                    var terminal = Terminal(store, session.BusinessPId, request.TerminalPId);
                    var recorded = Record(book, session.BusinessPId, session.Type, request.TerminalPId, terminal?["mid"]?.ToString(), request.CustomerPId,
                        (request.Amount ?? 0) + (request.SalesTax ?? 0), request.SalesTax ?? 0, request.InvoiceNumber, request.Description, request,
                        card.Masked!, card.Expiration, card.Brand, CardType.CreditCard);
                    answer.TransactionId = recorded.TransactionId;
                    if (!string.IsNullOrWhiteSpace(request.Email)) SendReceipt(context.RequestServices.GetRequiredService<Outbox>(), request.Email, recorded);
                }
                return Results.Json(answer, Json.Options);
            }
        });

        api.MapPost("Transaction/Query", (QueryTransactionsRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business =>
            {
                var errors = Checks.Fluent(request.ValidationResult);
                if (errors.Count > 0) return Answers.BadRequest("The search has errors", errors);
                CloseBatches(Book(context), business, DateTime.UtcNow.Date);
                return Answers.Ok(Filter(Book(context).Transactions.Where(t => t.BusinessPId == business), request)
                    .OrderByDescending(t => t.TransactionTimeUtc).ToList());
            }));

        api.MapPost("Transaction/SendEmailReceipt", (SendEmailReceiptRequest request, HttpContext context, PortalStore store, Outbox outbox) =>
            Signed(context, store, business =>
            {
                var transaction = Book(context).Transactions.FirstOrDefault(t => t.BusinessPId == business && t.TransactionId == request.TransactionId);
                if (transaction is null) return Answers.NotFound("The transaction");
                var email = string.IsNullOrWhiteSpace(request.CustomerEmail) ? transaction.Email : request.CustomerEmail;
                if (string.IsNullOrWhiteSpace(email)) return Answers.BadRequest("There is no email to send the receipt to");
                SendReceipt(outbox, email, transaction);
                return Answers.Ok();
            }));
    }

    private static void SendReceipt(Outbox outbox, string email, MerchantBook.Recorded transaction) =>
        outbox.Send(email, "Your receipt",
            $"{transaction.TransactionType} {Money(transaction.TotalAmount)} on card {transaction.MaskedCardNumber} at {transaction.TransactionTimeUtc:u}, transaction {transaction.TransactionId}: {transaction.ResultMessage}");

    /// <summary>An amount as the client shows it ("C" in en-US), e.g. $1,114.36.</summary>
    private static string Money(decimal? amount) => (amount ?? 0).ToString("$#,##0.00;-$#,##0.00", CultureInfo.InvariantCulture);

    /// <summary>The transactions a QueryTransactionsRequest names: each filter that is set must match.</summary>
    public static IEnumerable<MerchantBook.Recorded> Filter(IEnumerable<MerchantBook.Recorded> transactions, QueryTransactionsRequest request) =>
        transactions.Where(t =>
            (request.TerminalPId is null || t.TerminalPId == request.TerminalPId)
            && (request.CustomerPId is null || t.CustomerPId == request.CustomerPId)
            && (string.IsNullOrWhiteSpace(request.TransactionId) || t.TransactionId == request.TransactionId.Trim())
            && (string.IsNullOrWhiteSpace(request.CardLast4) || (t.MaskedCardNumber ?? "").EndsWith(request.CardLast4.Trim()))
            && (request.MinAmount is null || t.TotalAmount >= request.MinAmount)
            && (request.MaxAmount is null || t.TotalAmount <= request.MaxAmount)
            && (string.IsNullOrWhiteSpace(request.FirstName) || (t.FirstName ?? "").Contains(request.FirstName.Trim(), StringComparison.OrdinalIgnoreCase))
            && (string.IsNullOrWhiteSpace(request.LastName) || (t.LastName ?? "").Contains(request.LastName.Trim(), StringComparison.OrdinalIgnoreCase))
            && (request.CardType is null || t.CardType == request.CardType)
            && (request.CardBrand is null || t.CardBrand == request.CardBrand)
            && (request.SearchStartDate is null || DateOnly.FromDateTime(t.TransactionTimeUtc!.Value) >= request.SearchStartDate)
            && (request.SearchEndDate is null || DateOnly.FromDateTime(t.TransactionTimeUtc!.Value) <= request.SearchEndDate));

    private record CardRead(string? Masked, DateTime Expiration, CardBrand Brand, string? Error);

    /// <summary>Luhn-valid 13-19 digits, an expiry month not yet past, a 3-4 digit CVV.</summary>
    private static CardRead ReadCard(string? number, string? expiry, string? cvv)
    {
        var digits = new string((number ?? "").Where(char.IsDigit).ToArray());
        if (digits.Length is < 13 or > 19 || !Luhn(digits)) return new(null, default, default, "INVALID CARD");
        if (expiry is null || expiry.Length != 4 || !int.TryParse(expiry[..2], out var month) || !int.TryParse(expiry[2..], out var year) || month is < 1 or > 12)
            return new(null, default, default, "INVALID EXP DATE");
        var expiration = new DateTime(2000 + year, month, 1);
        if (expiration.AddMonths(1) <= DateTime.UtcNow.Date) return new(null, default, default, "EXPIRED CARD");
        if (!string.IsNullOrEmpty(cvv) && (cvv.Length is < 3 or > 4 || !cvv.All(char.IsDigit))) return new(null, default, default, "CVV2 MISMATCH");
        // The brand comes from the first digit alone, plus the second for 34 and 37. This is
        // coarser than the card networks' issuer ranges. Any number starting with 2 counts as
        // Mastercard, though Mastercard's 2-series covers only 2221 to 2720. A 35 (JCB) number
        // counts as Diners Club, and any unmatched first digit counts as Visa.
        var brand = digits[0] switch
        {
            '4' => CardBrand.Visa,
            '5' or '2' => CardBrand.Mastercard,
            '3' when digits[1] is '4' or '7' => CardBrand.AmericanExpress,
            '3' => CardBrand.DinersClub,
            '6' => CardBrand.Discover,
            _ => CardBrand.Visa,
        };
        return new($"{digits[..2]}{new string('*', digits.Length - 6)}{digits[^4..]}", expiration, brand, null);
    }

    private static bool Luhn(string digits)
    {
        var sum = 0;
        for (var i = 0; i < digits.Length; i++)
        {
            var d = digits[digits.Length - 1 - i] - '0';
            if (i % 2 == 1) { d *= 2; if (d > 9) d -= 9; }
            sum += d;
        }
        return sum % 10 == 0;
    }

    private static MerchantBook.Recorded Record(MerchantBook book, Guid business, TransactionType type, Guid? terminalPId, string? mid, Guid? customerPId,
        decimal total, decimal salesTax, string? invoiceNumber, string? description, LightboxTokenRequest holder,
        string masked, DateTime expiration, CardBrand brand, CardType cardType)
    {
        var now = DateTime.UtcNow;
        var recorded = new MerchantBook.Recorded
        {
            BusinessPId = business, TerminalPId = terminalPId, CustomerPId = customerPId, Mid = mid,
            TransactionId = Guid.NewGuid().ToString(), ResultMessage = TransactionExtensions.APPROVAL,
            // Recorded as the gateway's transaction query lists it (SALE, AUTHONLY), which is what the pages read.
            TransactionType = type == TransactionType.CCAuthOnly ? TransactionType.Preauth : TransactionType.Sale,
            TransactionStatus = TransactionStatus.Open, IsVoidable = type == TransactionType.CCSale,
            TotalAmount = total, SalesTax = salesTax, InvoiceNumber = invoiceNumber, Description = description,
            Email = holder.Email, FirstName = holder.FirstName, LastName = holder.LastName, Street1 = holder.Street1, Street2 = holder.Street2,
            City = holder.City, Zipcode = holder.Zipcode, State = holder.State, Country = holder.Country,
            AvsResponse = "Y", CvvResponse = "M", CardType = cardType, CardBrand = brand, CardExpiration = expiration, MaskedCardNumber = masked,
            TransactionTime = now, TransactionTimeUtc = now,
        };
        book.Transactions.Add(recorded);
        return recorded;
    }

    // ---------- stored cards ----------

    private static StoredCard StoreCard(MerchantBook book, MerchantBook.Card card, Guid? terminalPId, Guid? customerPId)
    {
        var holder = card.Holder;
        var stored = new StoredCard
        {
            PublicId = Guid.NewGuid(), TerminalPId = terminalPId, CustomerPId = customerPId,
            MaskedCard = card.Masked, ExpirationDate = card.Expiration, CardBrand = card.Brand, CardType = card.Type,
            Email = holder.Email, FirstName = holder.FirstName, LastName = holder.LastName,
            Address = new Address(holder.Street1, holder.Street2, holder.City!, holder.Zipcode, holder.State, holder.Country),
            IsPrimary = customerPId is not null && !book.StoredCards.Values.Any(c => c.CustomerPId == customerPId),
        };
        book.StoredCards[stored.PublicId!.Value] = stored;
        return stored;
    }

    private static IEnumerable<StoredCard> CardsOf(PortalStore store, MerchantBook book, Guid business)
    {
        var terminals = store.Collection($"{business}/MerchantTerminal").Keys.ToHashSet();
        return book.StoredCards.Values.Where(c => terminals.Contains(c.TerminalPId.ToString()!));
    }

    private static void MapStoredCards(RouteGroupBuilder api)
    {
        api.MapPost("StoredCard/Add", (CreateStoredCardRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business =>
            {
                var book = Book(context);
                if (Terminal(store, business, request.TerminalPId) is null) return Answers.NotFound("The terminal");
                if (request.Token is null || !book.Cards.TryGetValue(request.Token, out var card) || card.BusinessPId != business)
                    return Answers.BadRequest("The card token is not known");
                return Answers.Ok(StoreCard(book, card, request.TerminalPId, request.CustomerPId));
            }));

        api.MapPost("StoredCard/Get", (QueryStoredCardRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business =>
                CardsOf(store, Book(context), business).FirstOrDefault(c => c.PublicId == request.StoredCardPId) is { } card ? Answers.Ok(card) : Answers.NotFound("The stored card")));

        api.MapPost("StoredCard/Query", (QueryStoredCardsRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business => Answers.Ok(CardsOf(store, Book(context), business)
                .Where(c => (request.CustomerPId is null || c.CustomerPId == request.CustomerPId) && (request.TerminalPId is null || c.TerminalPId == request.TerminalPId))
                .ToList())));

        api.MapPost("StoredCard/Update", (UpdateStoredCardRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business =>
            {
                var card = CardsOf(store, Book(context), business).FirstOrDefault(c => c.PublicId == request.StoredCardPId);
                if (card is null) return Answers.NotFound("The stored card");
                var errors = Checks.Fluent(request.ValidationResult);
                if (errors.Count > 0) return Answers.BadRequest("The stored card has errors", errors);
                card.Email = request.Email; card.FirstName = request.FirstName; card.LastName = request.LastName; card.ExpirationDate = request.ExpirationDate;
                card.Address = new Address(request.Street1, request.Street2, request.City!, request.Zipcode, request.State, request.Country);
                return Answers.Ok(card);
            }));

        api.MapPost("StoredCard/Delete", (DeleteStoredCardRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business =>
            {
                var book = Book(context);
                var card = CardsOf(store, book, business).FirstOrDefault(c => c.PublicId == request.StoredCardPId);
                if (card is null) return Answers.NotFound("The stored card");
                book.StoredCards.Remove(card.PublicId!.Value);
                return Answers.Ok();
            }));
    }

    // ---------- card sales, returns, voids and preauthorizations ----------
    // CreditCard/Sale and Preauth/Preauthorize charge or hold a card the gateway knows (a Lightbox card
    // token or a stored card) and record it as a transaction. A void cancels a sale that is not settled
    // yet (or a held preauthorization), so it leaves the batch; a return credits a settled sale with at
    // most what its earlier returns left, listed as a transaction of its own; the sale keeps its amount.
    // Increment raises the held amount; Complete charges part or all of it as a sale (a complete
    // shipment, or the whole amount, turns the preauthorization itself into that sale); Delete drops it.
    // The processor closes each day's batch at its end, which settles its sales and returns;
    // POST /stand-in/settle?businessPId=... closes the open batch now.

    /// <summary>Settles the open sales and returns of the business recorded before the given time.</summary>
    private static void CloseBatches(MerchantBook book, Guid business, DateTime before)
    {
        foreach (var t in book.Transactions.Where(t => t.BusinessPId == business && t.TransactionStatus == TransactionStatus.Open
                     && t.TransactionTimeUtc < before && t.TransactionType is TransactionType.Sale or TransactionType.Return))
        {
            t.TransactionStatus = TransactionStatus.Settled;
            t.IsVoidable = false;
        }
    }

    /// <summary>The card a sale or preauthorization names: the token the Lightbox gave, or a stored card (with its customer).</summary>
    private static (MerchantBook.Card Card, Guid? CustomerPId)? ChargedCard(PortalStore store, MerchantBook book, Guid business, string? token, Guid? storedCardPId,
        LightboxTokenRequest holder) =>
        token is not null && book.Cards.TryGetValue(token, out var card) && card.BusinessPId == business ? (card, null)
        : CardsOf(store, book, business).FirstOrDefault(c => c.PublicId == storedCardPId) is { } stored
            ? (new MerchantBook.Card(business, stored.MaskedCard!, stored.ExpirationDate ?? default, stored.CardBrand ?? default, stored.CardType ?? CardType.CreditCard, holder), stored.CustomerPId)
            : null;

    /// <summary>A new transaction on the card of another, at the given amount.</summary>
    private static MerchantBook.Recorded Follow(MerchantBook book, MerchantBook.Recorded of, TransactionType type, decimal total, decimal salesTax)
    {
        var now = DateTime.UtcNow;
        var next = JsonSerializer.Deserialize<MerchantBook.Recorded>(JsonSerializer.Serialize(of))!;
        next.TransactionId = Guid.NewGuid().ToString();
        next.TransactionType = type;
        next.TransactionStatus = TransactionStatus.Open;
        next.IsVoidable = type == TransactionType.Sale;
        next.TotalAmount = total;
        next.SalesTax = salesTax;
        next.ReturnOf = type == TransactionType.Return ? of.TransactionId : null;
        next.TransactionTime = now;
        next.TransactionTimeUtc = now;
        book.Transactions.Add(next);
        return next;
    }

    private static void MapCardTransactions(WebApplication app, RouteGroupBuilder api)
    {
        IResult Charge(HttpContext context, PortalStore store, TransactionType type, Guid? terminalPId, string? token, Guid? storedCardPId,
            decimal? amount, decimal? salesTax, string? invoiceNumber, string? description, LightboxTokenRequest holder) =>
            Signed(context, store, business =>
            {
                var book = Book(context);
                var terminal = Terminal(store, business, terminalPId);
                if (terminal is null) return Answers.NotFound("The terminal");
                if (ChargedCard(store, book, business, token, storedCardPId, holder) is not { } charged) return Answers.BadRequest("The card is not known");
                if (charged.Card.Expiration.AddMonths(1) <= DateTime.UtcNow.Date) return Answers.BadRequest("EXPIRED CARD");
                var card = charged.Card;
                return Answers.Ok(Record(book, business, type, terminalPId, terminal["mid"]?.ToString(), charged.CustomerPId, (amount ?? 0) + (salesTax ?? 0), salesTax ?? 0,
                    invoiceNumber, description, holder, card.Masked, card.Expiration, card.Brand, card.Type));
            });

        LightboxTokenRequest Holder(string? email, string? firstName, string? lastName, string? street1, string? street2, string? city, string? zipcode, USState? state, Country? country) =>
            new() { Email = email!, FirstName = firstName!, LastName = lastName!, Street1 = street1, Street2 = street2, City = city, Zipcode = zipcode, State = state, Country = country };

        IResult WithTransaction(HttpContext context, PortalStore store, string? transactionId, Func<MerchantBook, MerchantBook.Recorded, IResult> answer) =>
            Signed(context, store, business =>
            {
                var book = Book(context);
                CloseBatches(book, business, DateTime.UtcNow.Date);
                return book.Transactions.FirstOrDefault(t => t.BusinessPId == business && t.TransactionId == transactionId) is { } transaction
                    ? answer(book, transaction) : Answers.NotFound("The transaction");
            });

        api.MapPost("CreditCard/Sale", (CreditCardSaleRequest r, HttpContext context, PortalStore store) =>
        {
            var errors = Checks.Fluent(r.ValidationResult);
            if (errors.Count > 0) return Answers.BadRequest("The sale has errors", errors);
            return Charge(context, store, TransactionType.CCSale, r.TerminalPId, r.Token, r.StoredCardPId, r.Amount, r.SalesTax, r.InvoiceNumber, r.Description,
                Holder(r.Email, r.FirstName, r.LastName, r.Street1, r.Street2, r.City, r.Zipcode, r.State, r.Country));
        });

        api.MapPost("Preauth/Preauthorize", (PreauthorizeRequest r, HttpContext context, PortalStore store) =>
        {
            var errors = Checks.Fluent(r.ValidationResult);
            if (errors.Count > 0) return Answers.BadRequest("The preauthorization has errors", errors);
            return Charge(context, store, TransactionType.CCAuthOnly, r.TerminalPId, r.Token, r.StoredCardPId, r.Amount, r.SalesTax, r.InvoiceNumber, r.Description,
                Holder(r.Email, r.FirstName, r.LastName, r.Street1, r.Street2, r.City, r.Zipcode, r.State, r.Country));
        });

        api.MapPost("CreditCard/Void", (CreditCardVoidRequest request, HttpContext context, PortalStore store) =>
            WithTransaction(context, store, request.TransactionId, (_, transaction) =>
            {
                if (!transaction.IsVoidable && transaction.TransactionType != TransactionType.Preauth)
                    return Answers.BadRequest("Only a sale that is not settled yet, or a held preauthorization, can be voided");
                // The void answers under an id of its own, which the transaction drawer lists in place of the voided one.
                transaction.TransactionId = Guid.NewGuid().ToString();
                transaction.TransactionType = TransactionType.Void;
                transaction.IsVoidable = false;
                return Answers.Ok(transaction);
            }));

        api.MapPost("CreditCard/Return", (CreditCardReturnRequest request, HttpContext context, PortalStore store) =>
            WithTransaction(context, store, request.TransactionId, (book, sale) =>
            {
                if (sale.TransactionType != TransactionType.Sale || sale.TransactionStatus != TransactionStatus.Settled)
                    return Answers.BadRequest("Only a settled sale can be refunded; void a sale that is not settled yet");
                var left = sale.Amount - book.Transactions.Where(t => t.ReturnOf == sale.TransactionId).Sum(t => t.TotalAmount);
                if (request.RefundAmount is not > 0 || request.RefundAmount > left)
                    return Answers.BadRequest($"The refund must be more than 0 and at most {left:0.00}");
                return Answers.Ok(Follow(book, sale, TransactionType.Return, request.RefundAmount.Value, 0));
            }));

        api.MapPost("Preauth/Increment", (PreauthIncrementRequest request, HttpContext context, PortalStore store) =>
            WithTransaction(context, store, request.TransactionId, (_, held) =>
            {
                if (held.TransactionType != TransactionType.Preauth) return Answers.BadRequest("The transaction is not a held preauthorization");
                var errors = Checks.Fluent(request.ValidationResult);
                if (errors.Count > 0) return Answers.BadRequest("The increment has errors", errors);
                held.TotalAmount += request.Amount;
                return Answers.Ok(new PreauthIncrementResponse
                {
                    TransactionId = held.TransactionId!, Amount = held.TotalAmount, RequestedAmount = request.Amount, CardNumber = held.MaskedCardNumber!,
                    AvsResponse = held.AvsResponse!, CvvResponse = held.CvvResponse!, InvoiceNumber = held.InvoiceNumber!, CardBrand = held.CardBrand, CardType = held.CardType,
                });
            }));

        api.MapPost("Preauth/Complete", (PreauthCompleteRequest request, HttpContext context, PortalStore store) =>
            WithTransaction(context, store, request.TransactionId, (book, held) =>
            {
                if (held.TransactionType != TransactionType.Preauth) return Answers.BadRequest("The transaction is not a held preauthorization");
                request.PreauthAmount = held.TotalAmount;
                var errors = Checks.Fluent(request.ValidationResult);
                if (errors.Count > 0) return Answers.BadRequest("The completion has errors", errors);
                if (request.ShipmentOption == ShipmentOption.PartialShipment && request.Amount < held.TotalAmount)
                {
                    held.TotalAmount -= request.Amount;
                    held.SalesTax = Math.Min(held.SalesTax, held.TotalAmount);
                    return Answers.Ok(new PreauthCompleteResponse(Follow(book, held, TransactionType.Sale, request.Amount, 0).TransactionId!));
                }
                var now = DateTime.UtcNow;
                held.TransactionType = TransactionType.Sale;
                held.TransactionStatus = TransactionStatus.Open;
                held.IsVoidable = true;
                held.TotalAmount = request.Amount;
                held.SalesTax = Math.Min(held.SalesTax, request.Amount);
                held.TransactionTime = now;
                held.TransactionTimeUtc = now;
                return Answers.Ok(new PreauthCompleteResponse(held.TransactionId!));
            }));

        api.MapPost("Preauth/Delete", (PreauthDeleteRequest request, HttpContext context, PortalStore store) =>
            WithTransaction(context, store, request.TransactionId, (book, held) =>
            {
                if (held.TransactionType != TransactionType.Preauth) return Answers.BadRequest("The transaction is not a held preauthorization");
                book.Transactions.Remove(held);
                return Answers.Ok(new PreauthDeleteResponse(held.TransactionId!));
            }));

        // The processor's batch close, which would come at the end of the day.
        app.MapPost("/stand-in/settle", (Guid businessPId, HttpContext context, PortalStore store) =>
        {
            lock (store.Gate) CloseBatches(Book(context), businessPId, DateTime.UtcNow);
            return Answers.Ok();
        });
    }

    // ---------- invoices and their payment ----------

    private static void MapInvoices(RouteGroupBuilder api)
    {
        IResult WithInvoice(HttpContext context, PortalStore store, Guid? invoicePId, Func<Guid, Invoice, IResult> answer) =>
            Signed(context, store, business =>
                invoicePId is { } id && Book(context).Invoices.TryGetValue(id, out var held) && held.BusinessPId == business
                    ? answer(business, held.Invoice) : Answers.NotFound("The invoice"));

        api.MapPost("Invoice/Add", (CreateInvoiceRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business =>
            {
                var book = Book(context);
                if (Terminal(store, business, request.TerminalPId) is null) return Answers.NotFound("The terminal");
                var customer = CustomerOf(store, business, request.CustomerPId);
                if (customer is null) return Answers.NotFound("The customer");
                var invoice = new Invoice
                {
                    PublicId = Guid.NewGuid(), TerminalPId = request.TerminalPId, CustomerPId = customer.PublicId, Customer = customer,
                    InvoiceNumber = book.LastInvoiceNumbers[business] = book.LastInvoiceNumbers.GetValueOrDefault(business, 1000) + 1, Status = InvoiceStatus.Draft,
                    DateCreatedUtc = DateTimeOffset.UtcNow,
                };
                book.Invoices[invoice.PublicId.Value] = (business, invoice);
                return Answers.Ok(invoice);
            }));

        api.MapPost("Invoice/Get", (QueryInvoiceRequest request, HttpContext context, PortalStore store) =>
            WithInvoice(context, store, request.InvoicePId, (_, invoice) => Answers.Ok(invoice)));

        api.MapPost("Invoice/Query", (QueryInvoicesRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business => Answers.Ok(Book(context).Invoices.Values.Where(h => h.BusinessPId == business).Select(h => h.Invoice)
                .Where(i => (request.CustomerPId is null || i.CustomerPId == request.CustomerPId)
                    && (request.TerminalPId is null || i.TerminalPId == request.TerminalPId)
                    && (string.IsNullOrWhiteSpace(request.TransactionId) || i.TransactionId == request.TransactionId)
                    && (request.Status is null || i.Status == request.Status)
                    && (request.CreatedAfter is null || i.DateCreatedUtc >= request.CreatedAfter)
                    && (request.CreatedBefore is null || i.DateCreatedUtc <= request.CreatedBefore)
                    && (request.PaidAfter is null || i.DatePaidUtc >= request.PaidAfter)
                    && (request.PaidBefore is null || i.DatePaidUtc <= request.PaidBefore))
                .OrderByDescending(i => i.InvoiceNumber).ToList())));

        // The merchant edits the line items, description, due date and status; payment members stay the gateway's.
        api.MapPost("Invoice/Update", (Invoice request, HttpContext context, PortalStore store) =>
            WithInvoice(context, store, request.PublicId, (business, invoice) =>
            {
                if (invoice.Status == InvoiceStatus.Paid) return Answers.BadRequest("A paid invoice can't be changed");
                if (request.Status == InvoiceStatus.Paid) return Answers.BadRequest("An invoice is paid through its payment link");
                if (request.CustomerPId is not null && CustomerOf(store, business, request.CustomerPId) is { } customer)
                {
                    invoice.CustomerPId = customer.PublicId;
                    invoice.Customer = customer;
                }
                if (Terminal(store, business, request.TerminalPId) is not null) invoice.TerminalPId = request.TerminalPId;
                foreach (var item in request.LineItems)
                {
                    item.PublicId ??= Guid.NewGuid();
                    item.InvoicePId = invoice.PublicId;
                }
                invoice.LineItems = request.LineItems;
                invoice.Description = request.Description;
                invoice.DueDate = request.DueDate;
                invoice.Status = request.Status;
                return Answers.Ok(invoice);
            }));

        api.MapPost("Invoice/Delete", (DeleteInvoiceRequest request, HttpContext context, PortalStore store) =>
            WithInvoice(context, store, request.InvoicePId, (_, invoice) =>
            {
                if (invoice.Status == InvoiceStatus.Paid) return Answers.BadRequest("A paid invoice can't be deleted");
                Book(context).Invoices.Remove(invoice.PublicId!.Value);
                return Answers.Ok();
            }));

        api.MapPost("Invoice/GetPaymentLink", (InvoicePaymentLinkRequest request, HttpContext context, PortalStore store) =>
            WithInvoice(context, store, request.InvoicePId, (_, invoice) =>
            {
                if (invoice.Status == InvoiceStatus.Paid) return Answers.BadRequest("The invoice is paid");
                // A link handed out opens the invoice to payment, as sending it does.
                if (invoice.Status == InvoiceStatus.Draft) invoice.Status = InvoiceStatus.Pending;
                return Answers.Ok(new InvoicePaymentLinkResponse($"{AccountRoutes.ClientOrigin(context)}/pay-invoice/{invoice.PublicId}"));
            }));

        api.MapPost("Invoice/SendPaymentLink", (InvoicePaymentLinkRequest request, HttpContext context, PortalStore store, Outbox outbox) =>
            WithInvoice(context, store, request.InvoicePId, (_, invoice) =>
            {
                if (invoice.Status == InvoiceStatus.Paid) return Answers.BadRequest("The invoice is paid");
                var email = invoice.Customer?.PrimaryEmail?.Email;
                if (string.IsNullOrWhiteSpace(email)) return Answers.BadRequest("The customer has no primary email");
                outbox.Send(email, $"Invoice {invoice.InvoiceNumber}",
                    $"Invoice {invoice.InvoiceNumber} for {Money(invoice.Total)} is due. Pay it at {AccountRoutes.ClientOrigin(context)}/pay-invoice/{invoice.PublicId}");
                if (invoice.Status == InvoiceStatus.Draft) invoice.Status = InvoiceStatus.Pending;
                return Answers.Ok(invoice);
            }));

        // The customer's side: the payment link is opened by someone who is not signed in.
        (Guid BusinessPId, Invoice Invoice)? Payable(HttpContext context, Guid? invoicePId) =>
            invoicePId is { } id && Book(context).Invoices.TryGetValue(id, out var held) ? held : null;

        api.MapPost("InvoicePayment/Get", (QueryCustomerInvoiceRequest request, HttpContext context, PortalStore store) =>
        {
            lock (store.Gate)
            {
                if (Payable(context, request.InvoicePId) is not { } held || held.Invoice.Status == InvoiceStatus.Draft) return Answers.NotFound("The invoice");
                var business = store.Businesses.GetValueOrDefault(held.BusinessPId);
                return Answers.Ok(new QueryCustomerInvoiceResponse(business?.DBAName ?? business?.LegalName ?? "",
                    business?.Emails.FirstOrDefault(e => e.IsPrimary)?.EmailAddress ?? "", business?.Phones.FirstOrDefault(p => p.IsPrimary)?.PhoneNumber ?? "", held.Invoice));
            }
        });

        api.MapPost("InvoicePayment/Token", (InvoicePaymentTokenRequest request, HttpContext context, PortalStore store) =>
        {
            lock (store.Gate)
            {
                if (Payable(context, request.InvoicePId) is not { } held || held.Invoice.Status == InvoiceStatus.Draft) return Answers.NotFound("The invoice");
                if (held.Invoice.Status == InvoiceStatus.Paid) return Answers.BadRequest("The invoice is already paid");
                var lightbox = request.LightboxTokenRequest;
                lightbox.TerminalPId = held.Invoice.TerminalPId;
                lightbox.CustomerPId = held.Invoice.CustomerPId;
                var errors = Checks.Fluent(lightbox.ValidationResult);
                if (errors.Count > 0) return Answers.BadRequest("The payment has errors", errors);
                var token = NewToken();
                Book(context).Sessions[token] = new MerchantBook.Session(held.BusinessPId, TransactionType.CCGetToken, lightbox);
                return Answers.Ok(new InvoicePaymentTokenResponse(token));
            }
        });

        api.MapPost("InvoicePayment/Pay", (InvoicePaymentRequest request, HttpContext context, PortalStore store) =>
        {
            lock (store.Gate)
            {
                var book = Book(context);
                if (Payable(context, request.InvoicePId) is not { } held || held.Invoice.Status == InvoiceStatus.Draft) return Answers.NotFound("The invoice");
                var invoice = held.Invoice;
                if (invoice.Status == InvoiceStatus.Paid) return Answers.BadRequest("The invoice is already paid");
                if (request.Token is null || !book.Cards.TryGetValue(request.Token, out var card) || card.BusinessPId != held.BusinessPId)
                    return Answers.BadRequest("The card token is not known");
                var mid = Terminal(store, held.BusinessPId, invoice.TerminalPId)?["mid"]?.ToString();
                var recorded = Record(book, held.BusinessPId, TransactionType.CCSale, invoice.TerminalPId, mid, invoice.CustomerPId, invoice.Total, invoice.Taxes,
                    invoice.InvoiceNumber.ToString(), invoice.Description, card.Holder, card.Masked, card.Expiration, card.Brand, request.CardType ?? card.Type);
                invoice.Status = InvoiceStatus.Paid;
                invoice.TransactionId = recorded.TransactionId;
                invoice.DatePaidUtc = DateTimeOffset.UtcNow;
                if (request.SaveCardToken) StoreCard(book, card, invoice.TerminalPId, invoice.CustomerPId);
                if (!string.IsNullOrWhiteSpace(card.Holder.Email))
                    context.RequestServices.GetRequiredService<Outbox>().Send(card.Holder.Email, $"Invoice {invoice.InvoiceNumber} paid",
                        $"{Money(invoice.Total)} was paid with card {card.Masked}, transaction {recorded.TransactionId}.");
                return Answers.Ok(new InvoicePaymentResponse(recorded.ResultMessage!.TransactionStatus()));
            }
        });
    }

    // ---------- instalment and recurring plans ----------

    private static void MapPlans(RouteGroupBuilder api)
    {
        // The card of a new plan: the token the Lightbox gave, or a stored card.
        (string? Masked, DateTime? Expiration)? PlanCard(MerchantBook book, Guid business, string? token, Guid? storedCardPId) =>
            token is not null && book.Cards.TryGetValue(token, out var card) && card.BusinessPId == business ? (card.Masked, card.Expiration)
            : storedCardPId is { } id && book.StoredCards.TryGetValue(id, out var stored) ? (stored.MaskedCard, stored.ExpirationDate)
            : null;

        // A plan's payment: its card charged as a sale of its terminal and customer, approved while the card has not expired.
        MerchantBook.Recorded? ChargePlan(PortalStore store, MerchantBook book, Guid business, Guid terminalPId, Guid? customerPId, decimal amount, decimal? salesTax,
            string? description, string? masked, DateTime? expiration, string? email, string firstName, string lastName, Address? address)
        {
            if (masked is null || expiration is not { } expires || expires.AddMonths(1) <= DateTime.UtcNow.Date) return null;
            var brand = book.Cards.Values.FirstOrDefault(c => c.BusinessPId == business && c.Masked == masked)?.Brand
                ?? book.StoredCards.Values.FirstOrDefault(c => c.MaskedCard == masked)?.CardBrand ?? CardBrand.Visa;
            var holder = new LightboxTokenRequest
            {
                Email = email, FirstName = firstName, LastName = lastName, Street1 = address?.Street1, Street2 = address?.Street2, City = address?.City,
                Zipcode = address?.Zipcode, State = address?.State, Country = address?.Country,
            };
            return Record(book, business, TransactionType.CCSale, terminalPId, Terminal(store, business, terminalPId)?["mid"]?.ToString(), customerPId,
                amount + (salesTax ?? 0), salesTax ?? 0, null, description, holder, masked, expires, brand, CardType.CreditCard);
        }

        // The payment date after one, by the billing cycle; month-based cycles keep to the month's end when IsEndOfMonth.
        DateTime NextDate(DateTime from, BillingCyclePeriod cycle, SemiMonthlyBillingType? semiMonthly, bool endOfMonth)
        {
            DateTime Months(int months)
            {
                var next = from.AddMonths(months);
                return endOfMonth ? new DateTime(next.Year, next.Month, DateTime.DaysInMonth(next.Year, next.Month)) : next;
            }
            var monthEnd = new DateTime(from.Year, from.Month, DateTime.DaysInMonth(from.Year, from.Month));
            return cycle switch
            {
                BillingCyclePeriod.Daily => from.AddDays(1),
                BillingCyclePeriod.Weekly => from.AddDays(7),
                BillingCyclePeriod.Biweekly => from.AddDays(14),
                BillingCyclePeriod.Semimonthly when from.Day < 15 => new DateTime(from.Year, from.Month, 15),
                BillingCyclePeriod.Semimonthly when semiMonthly == SemiMonthlyBillingType.FifteenthAndEndOfMonth && from.Date < monthEnd => monthEnd,
                BillingCyclePeriod.Semimonthly when semiMonthly == SemiMonthlyBillingType.FifteenthAndEndOfMonth => new DateTime(from.Year, from.Month, 15).AddMonths(1),
                BillingCyclePeriod.Semimonthly => new DateTime(from.Year, from.Month, 1).AddMonths(1),
                BillingCyclePeriod.Monthly => Months(1),
                BillingCyclePeriod.Bimonthly => Months(2),
                BillingCyclePeriod.Quarterly => Months(3),
                BillingCyclePeriod.Semiannually => Months(6),
                BillingCyclePeriod.Annually => Months(12),
                _ => from,
            };
        }

        api.MapPost("Installment/Add", (CreateInstallmentPaymentRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business =>
            {
                var book = Book(context);
                var errors = Checks.Fluent(request.ValidationResult);
                if (errors.Count > 0) return Answers.BadRequest("The installment payment has errors", errors);
                var terminal = Terminal(store, business, request.TerminalPId);
                if (terminal is null) return Answers.NotFound("The terminal");
                if (PlanCard(book, business, request.Token, request.StoredCardPId) is not { } card) return Answers.BadRequest("The card is not known");
                var start = request.NextPaymentDate ?? DateTime.UtcNow.Date;
                var plan = new InstallmentPayment
                {
                    PublicId = Guid.NewGuid(), BusinessPId = business, TerminalPId = request.TerminalPId!.Value, MerchantPId = MerchantOf(store, business, terminal["mid"]?.ToString()),
                    CustomerPId = request.CustomerPId, ConvergeId = NewToken()[..12], Amount = request.Amount ?? 0, SalesTax = request.SalesTax, Description = request.Description,
                    MaskedCard = card.Masked, CardExpiration = card.Expiration, TotalInstallments = request.TotalInstallments ?? 0, StartDate = start,
                    NextPaymentDate = start, BillingCycle = request.BillingCycle ?? default, SemiMonthlyBilling = request.SemiMonthlyBilling, IsEndOfMonth = request.IsEndOfMonth,
                    Email = request.Email, FirstName = request.FirstName!, LastName = request.LastName!, NextInstallment = 1,
                    Address = new Address(request.Street1, request.Street2, request.City!, request.Zipcode, request.State, request.Country),
                    NextSkippedDate = request.SkipPayment ? start : null,
                };
                book.Installments[plan.PublicId.Value] = plan;
                return Answers.Ok(plan);
            }));

        api.MapPost("Installment/Get", (QueryInstallmentPaymentRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business => Book(context).Installments.GetValueOrDefault(request.InstallmentPId ?? Guid.Empty) is { } plan && plan.BusinessPId == business
                ? Answers.Ok(plan) : Answers.NotFound("The installment payment")));

        api.MapPost("Installment/Query", (QueryInstallmentPaymentsRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business => Answers.Ok(Book(context).Installments.Values
                .Where(p => p.BusinessPId == business && (request.CustomerPId is null || p.CustomerPId == request.CustomerPId)
                    && (request.TerminalPId is null || p.TerminalPId == request.TerminalPId) && (request.MerchantPId is null || p.MerchantPId == request.MerchantPId))
                .ToList())));

        api.MapPost("Installment/Delete", (DeleteInstallmentPaymentRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business => Book(context).Installments.GetValueOrDefault(request.InstallmentPId ?? Guid.Empty) is { } plan && plan.BusinessPId == business
                && Book(context).Installments.Remove(plan.PublicId!.Value) ? Answers.Ok() : Answers.NotFound("The installment payment")));

        api.MapPost("Installment/Update", (UpdateInstallmentPaymentRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business =>
            {
                if (Book(context).Installments.GetValueOrDefault(request.InstallmentPId ?? Guid.Empty) is not { } plan || plan.BusinessPId != business)
                    return Answers.NotFound("The installment payment");
                var errors = Checks.Fluent(request.ValidationResult);
                if (errors.Count > 0) return Answers.BadRequest("The installment payment has errors", errors);
                plan.Amount = request.Amount ?? plan.Amount; plan.SalesTax = request.SalesTax; plan.Description = request.Description; plan.TotalInstallments = request.TotalInstallments!.Value;
                plan.Email = request.Email; plan.FirstName = request.FirstName!; plan.LastName = request.LastName!;
                plan.Address = new Address(request.Street1, request.Street2, request.City!, request.Zipcode, request.State, request.Country);
                plan.BillingCycle = request.BillingCycle!.Value; plan.SemiMonthlyBilling = request.SemiMonthlyBilling; plan.IsEndOfMonth = request.IsEndOfMonth;
                plan.NextPaymentDate = request.NextPaymentDate; plan.NextSkippedDate = request.SkipPayment ? request.NextPaymentDate : null;
                return Answers.Ok(plan);
            }));

        api.MapPost("Installment/Submit", (SubmitInstallmentPaymentRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business =>
            {
                var book = Book(context);
                if (book.Installments.GetValueOrDefault(request.InstallmentPId ?? Guid.Empty) is not { } plan || plan.BusinessPId != business)
                    return Answers.NotFound("The installment payment");
                if (plan.Completed) return Answers.BadRequest("The installment payment is completed");
                if (plan.BillingCycle == BillingCyclePeriod.Suspended) return Answers.BadRequest("The installment payment is suspended");
                if (ChargePlan(store, book, business, plan.TerminalPId, plan.CustomerPId, plan.Amount, plan.SalesTax, plan.Description, plan.MaskedCard, plan.CardExpiration,
                        plan.Email, plan.FirstName, plan.LastName, plan.Address) is null)
                    return Answers.BadRequest("The card was declined: EXPIRED CARD");
                plan.NextInstallment++;
                plan.LastPaymentDate = DateTime.UtcNow;
                plan.NextPaymentDate = plan.Completed ? null : NextDate(plan.NextPaymentDate ?? DateTime.UtcNow.Date, plan.BillingCycle, plan.SemiMonthlyBilling, plan.IsEndOfMonth);
                return Answers.Ok(plan);
            }));

        api.MapPost("Recurring/Add", (CreateRecurringPaymentRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business =>
            {
                var book = Book(context);
                var errors = Checks.Fluent(request.ValidationResult);
                if (errors.Count > 0) return Answers.BadRequest("The subscription has errors", errors);
                var terminal = Terminal(store, business, request.TerminalPId);
                if (terminal is null) return Answers.NotFound("The terminal");
                if (PlanCard(book, business, request.Token, request.StoredCardPId) is not { } card) return Answers.BadRequest("The card is not known");
                var start = request.NextPaymentDate ?? DateTime.UtcNow.Date;
                var plan = new RecurringPayment
                {
                    PublicId = Guid.NewGuid(), BusinessPId = business, TerminalPId = request.TerminalPId!.Value, MerchantPId = MerchantOf(store, business, terminal["mid"]?.ToString()),
                    CustomerPId = request.CustomerPId, ConvergeId = NewToken()[..12], Amount = request.Amount ?? 0, SalesTax = request.SalesTax, Description = request.Description,
                    MaskedCard = card.Masked, CardExpiration = card.Expiration, StartDate = start, NextPaymentDate = start,
                    BillingCycle = request.BillingCycle ?? default, SemiMonthlyBilling = request.SemiMonthlyBilling, IsEndOfMonth = request.IsEndOfMonth,
                    Email = request.Email, FirstName = request.FirstName!, LastName = request.LastName!,
                    Address = new Address(request.Street1, request.Street2, request.City!, request.Zipcode, request.State, request.Country),
                    NextSkippedDate = request.SkipPayment ? start : null,
                };
                book.Recurrings[plan.PublicId.Value] = plan;
                return Answers.Ok(plan);
            }));

        api.MapPost("Recurring/Get", (QueryRecurringPaymentRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business => Book(context).Recurrings.GetValueOrDefault(request.RecurringPId ?? Guid.Empty) is { } plan && plan.BusinessPId == business
                ? Answers.Ok(plan) : Answers.NotFound("The subscription")));

        api.MapPost("Recurring/Query", (QueryRecurringPaymentsRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business => Answers.Ok(Book(context).Recurrings.Values
                .Where(p => p.BusinessPId == business && (request.CustomerPId is null || p.CustomerPId == request.CustomerPId)
                    && (request.TerminalPId is null || p.TerminalPId == request.TerminalPId) && (request.MerchantPId is null || p.MerchantPId == request.MerchantPId))
                .ToList())));

        api.MapPost("Recurring/Delete", (DeleteRecurringPaymentRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business => Book(context).Recurrings.GetValueOrDefault(request.RecurringPId ?? Guid.Empty) is { } plan && plan.BusinessPId == business
                && Book(context).Recurrings.Remove(plan.PublicId!.Value) ? Answers.Ok() : Answers.NotFound("The subscription")));

        api.MapPost("Recurring/Update", (UpdateRecurringPaymentRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business =>
            {
                if (Book(context).Recurrings.GetValueOrDefault(request.RecurringPId ?? Guid.Empty) is not { } plan || plan.BusinessPId != business)
                    return Answers.NotFound("The subscription");
                var errors = Checks.Fluent(request.ValidationResult);
                if (errors.Count > 0) return Answers.BadRequest("The subscription has errors", errors);
                plan.Amount = request.Amount ?? plan.Amount; plan.SalesTax = request.SalesTax; plan.Description = request.Description;
                plan.Email = request.Email; plan.FirstName = request.FirstName!; plan.LastName = request.LastName!;
                plan.Address = new Address(request.Street1, request.Street2, request.City!, request.Zipcode, request.State, request.Country);
                plan.BillingCycle = request.BillingCycle!.Value; plan.SemiMonthlyBilling = request.SemiMonthlyBilling; plan.IsEndOfMonth = request.IsEndOfMonth;
                plan.NextPaymentDate = request.NextPaymentDate; plan.NextSkippedDate = request.SkipPayment ? request.NextPaymentDate : null;
                return Answers.Ok(plan);
            }));

        api.MapPost("Recurring/Submit", (SubmitRecurringPaymentRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business =>
            {
                var book = Book(context);
                if (book.Recurrings.GetValueOrDefault(request.RecurringPId ?? Guid.Empty) is not { } plan || plan.BusinessPId != business)
                    return Answers.NotFound("The subscription");
                if (plan.BillingCycle == BillingCyclePeriod.Suspended) return Answers.BadRequest("The subscription is suspended");
                if (ChargePlan(store, book, business, plan.TerminalPId, plan.CustomerPId, plan.Amount, plan.SalesTax, plan.Description, plan.MaskedCard, plan.CardExpiration,
                        plan.Email, plan.FirstName, plan.LastName, plan.Address) is null)
                    return Answers.BadRequest("The card was declined: EXPIRED CARD");
                plan.NumberOfPayments++;
                plan.LastPaymentDate = DateTime.UtcNow;
                plan.NextPaymentDate = NextDate(plan.NextPaymentDate ?? DateTime.UtcNow.Date, plan.BillingCycle, plan.SemiMonthlyBilling, plan.IsEndOfMonth);
                return Answers.Ok(plan);
            }));
    }

    // ---------- settlement reports and analytics ----------

    /// <summary>The approved sales and returns of the business as the processor's settlement lists them.</summary>
    private static IEnumerable<BatchTransactionModel> Settled(PortalStore store, MerchantBook book, Guid business)
    {
        var name = store.Businesses.GetValueOrDefault(business) is { } b ? b.DBAName ?? b.LegalName : null;
        return book.Transactions
            .Where(t => t.BusinessPId == business && t.ResponseStatus() == TransactionResponseStatus.Approved
                && t.TransactionType is TransactionType.Sale or TransactionType.Return)
            .Select(t => new BatchTransactionModel
            {
                PublicId = Guid.Parse(t.TransactionId!), Merchant = name, MerchantId = t.Mid, TransactionDate = t.TransactionTimeUtc,
                PaymentDate = t.TransactionTimeUtc!.Value.Date, Amount = t.TransactionType == TransactionType.Return ? -t.TotalAmount : t.TotalAmount,
                CardPlan = t.CardBrand?.Description(), CardType = t.CardType?.ToString(), CardNumber = t.MaskedCardNumber, ChargeType = t.TransactionType?.ToString(),
                ReferenceNumber = t.TransactionId, MerchantReference = t.InvoiceNumber, TerminalId = t.TerminalPId?.ToString(), CurrencyCode = "USD",
            });
    }

    /// <summary>Chargebacks the card network reported (stand-in records), each on a settled transaction.</summary>
    private static IEnumerable<(BatchTransactionModel Transaction, bool Reversed)> Chargebacks(PortalStore store, MerchantBook book, Guid business)
    {
        var settled = Settled(store, book, business).ToDictionary(t => t.ReferenceNumber!);
        foreach (var report in store.Collection($"{business}/Chargeback").Values)
        {
            if (report["transactionId"]?.ToString() is not { } id || !settled.TryGetValue(id, out var sale)) continue;
            // The chargeback's PaymentDate is today's UTC date each time it is read, so its
            // chargeback batch, and that batch's id, move to the current day on every query. A
            // processor's chargeback report keeps the date on which the chargeback was posted.
            yield return (new BatchTransactionModel
            {
                PublicId = Guid.TryParse(report["publicId"]?.ToString(), out var reportId) ? reportId : Guid.NewGuid(), Merchant = sale.Merchant, MerchantId = sale.MerchantId,
                TransactionDate = sale.TransactionDate, PaymentDate = DateTime.UtcNow.Date, Amount = -sale.Amount, CardPlan = sale.CardPlan, CardType = sale.CardType, CardNumber = sale.CardNumber,
                ChargeType = "Chargeback", ReferenceNumber = sale.ReferenceNumber, ChargebackControlNumber = report["publicId"]?.ToString(),
                ChargebackReasonCode = report["reasonCode"]?.ToString() ?? "", ChargebackReasonDescription = report["reasonDescription"]?.ToString() ?? "",
                CurrencyCode = "USD",
            }, report["reversed"]?.GetValue<bool>() == true);
        }
    }

    /// <summary>Deposit batches of the settled sales and returns, and chargeback batches of the chargebacks, per MID and day.</summary>
    private static IEnumerable<BatchModel> Batches(PortalStore store, MerchantBook book, Guid business) =>
        Settled(store, book, business).Select(t => (Type: BatchType.D, Transaction: t))
            .Concat(Chargebacks(store, book, business).Select(c => (Type: BatchType.C, c.Transaction)))
            .GroupBy(x => (x.Type, x.Transaction.MerchantId, Day: x.Transaction.PaymentDate!.Value), x => x.Transaction)
            .Select(g => new BatchModel
            {
                PublicId = BatchId(g.Key.Type == BatchType.C ? $"C|{g.Key.MerchantId}" : g.Key.MerchantId, g.Key.Day), BusinessId = business, BatchType = g.Key.Type,
                MID = g.Key.MerchantId, ElavonMID = g.Key.MerchantId,
                CustomerName = g.First().Merchant, PaymentDate = g.Key.Day, SettlementDate = g.Key.Day, SettlementMethod = "ACH",
                BatchReference = $"{g.Key.MerchantId}-{g.Key.Day:yyyyMMdd}", PaymentReference = $"{g.Key.Day:yyyyMMdd}{g.Key.MerchantId}",
                BatchAmount = g.Sum(t => t.Amount), FundingAmount = g.Sum(t => t.Amount), Transactions = g.ToList(),
            })
            .OrderByDescending(b => b.PaymentDate);

    private static bool InMerchants(List<string>? merchantIds, string? mid) =>
        merchantIds is not { Count: > 0 } || merchantIds.Contains(mid ?? "");

    private static void MapReports(RouteGroupBuilder api)
    {
        // Both the BatchesRequest and the MultiBusinessBatchFilter forms of the filter come here.
        api.MapPost("ElavonBatch/GetAll", (JsonObject body, HttpContext context, PortalStore store) =>
            Signed(context, store, business =>
            {
                var request = body.Deserialize<BatchesRequest>(Json.Options) ?? new BatchesRequest();
                var errors = Checks.Fluent(request.ValidationResult);
                if (errors.Count > 0) return Answers.BadRequest("The filter has errors", errors);
                var type = request.BatchType ?? (Enum.TryParse<BatchType>(body["type"]?.ToString(), out var t) ? t : (BatchType?)null);
                var after = request.BatchDateTimeAfter ?? (DateTime.TryParse(body["startDate"]?.ToString(), out var s) ? s.Date : null);
                var before = request.BatchDateTimeBefore ?? (DateTime.TryParse(body["endDate"]?.ToString(), out var e) ? e.Date : null);
                return Answers.Ok(Batches(store, Book(context), business)
                    .Where(b => (type is null || b.BatchType == type) && (after is null || b.PaymentDate >= after) && (before is null || b.PaymentDate <= before)
                        && (request.MinimumAmount is null || b.BatchAmount >= request.MinimumAmount) && (request.MaximumAmount is null || b.BatchAmount <= request.MaximumAmount)
                        && InMerchants(request.MerchantIds, b.MID))
                    .ToList());
            }));

        api.MapGet("ElavonBatch/Get", (Guid? batchPId, HttpContext context, PortalStore store) =>
            Signed(context, store, business => Batches(store, Book(context), business).FirstOrDefault(b => b.PublicId == batchPId) is { } batch
                ? Answers.Ok(batch) : Answers.NotFound("The batch")));

        IEnumerable<BatchTransactionModel> InRange(IEnumerable<BatchTransactionModel> items, TransactionsRequest request) =>
            items.Where(t => (request.TransactionDateTimeAfter is null || t.TransactionDate >= request.TransactionDateTimeAfter)
                && (request.TransactionDateTimeBefore is null || t.TransactionDate < request.TransactionDateTimeBefore.Value.AddDays(1))
                && (request.MinimumAmount is null || t.Amount >= request.MinimumAmount) && (request.MaximumAmount is null || t.Amount <= request.MaximumAmount)
                && InMerchants(request.MerchantIds, t.MerchantId));

        api.MapPost("ElavonBatchTransaction/GetAll", (TransactionsRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business =>
            {
                var errors = Checks.Fluent(request.ValidationResult);
                if (errors.Count > 0) return Answers.BadRequest("The filter has errors", errors);
                var book = Book(context);
                return Answers.Ok(InRange(Settled(store, book, business).Concat(Chargebacks(store, book, business).Select(c => c.Transaction)), request)
                    .OrderByDescending(t => t.TransactionDate).ToList());
            }));

        api.MapPost("ElavonBatchTransaction/Chargebacks", (TransactionsRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business =>
            {
                var errors = Checks.Fluent(request.ValidationResult);
                if (errors.Count > 0) return Answers.BadRequest("The filter has errors", errors);
                return Answers.Ok(InRange(Chargebacks(store, Book(context), business).Select(c => c.Transaction), request).ToList());
            }));

        api.MapPost("MerchantAnalytics/WeeklySalesBreakdown", (WeeklySalesBreakdownRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business =>
            {
                var sales = Settled(store, Book(context), business).Where(t => t.Amount > 0 && InMerchants(request.MerchantIds, t.MerchantId)).ToList();
                return Answers.Ok(new WeeklySalesBreakdown(Enum.GetValues<DayOfWeek>()
                    .Select(day => sales.Where(t => t.TransactionDate!.Value.DayOfWeek == day).ToList())
                    .Select((onDay, day) => new WeeklySalesBreakdownItem((DayOfWeek)day, onDay.Sum(t => t.Amount ?? 0), onDay.Count))
                    .ToList()));
            }));

        api.MapPost("MerchantAnalytics/CardBrandBreakdown", (CardBrandBreakdownRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business => Answers.Ok(new CardBrandBreakdown(Settled(store, Book(context), business)
                .Where(t => t.Amount > 0 && InMerchants(request.MerchantIds, t.MerchantId))
                .GroupBy(t => t.CardPlan ?? "")
                .Select(g => new CardBrandBreakdownItem(g.Key, g.Sum(t => t.Amount ?? 0), g.Count()))
                .OrderByDescending(i => i.Amount)
                .ToList()))));

        api.MapPost("MerchantAnalytics/ChargebackResolutionBreakdown", (ChargebackResolutionBreakdownRequest request, HttpContext context, PortalStore store) =>
            Signed(context, store, business =>
            {
                var chargebacks = Chargebacks(store, Book(context), business).Where(c => InMerchants(request.MerchantIds, c.Transaction.MerchantId)).ToList();
                var reversals = chargebacks.Where(c => c.Reversed).ToList();
                return Answers.Ok(new ChargebackResolutionBreakdown(chargebacks.Sum(c => c.Transaction.Amount ?? 0), -reversals.Sum(c => c.Transaction.Amount ?? 0),
                    chargebacks.Count, reversals.Count));
            }));
    }
}
