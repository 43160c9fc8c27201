using System.Text.Json;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Enums.PAPI;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant;
using PRIVETEC.Shared.Merchant.Batch;
using PRIVETEC.Shared.Merchant.Invoices;
using PRIVETEC.Shared.Merchant.Lightbox;
using PRIVETEC.Shared.Merchant.Recurring;
using PRIVETEC.Shared.Merchant.StoredCards;
using PRIVETEC.Shared.Merchant.Transactions;
using Xunit;

namespace PRIVETEC.Tests.Merchant;

/// <summary>The rules the merchant jobs rest on: the requests' validators, invoice totals, card and response states.</summary>
public class MerchantRulesTests
{
    private static List<string> Messages(FluentValidation.Results.ValidationResult result) =>
        result.Errors.Select(e => e.ErrorMessage).ToList();

    private static LightboxTokenRequest Cardholder(LightboxTokenRequest request)
    {
        request.InvoiceNumber = "INV-1";
        request.TransactionType = TransactionType.Sale;
        request.FirstName = "Grace"; request.LastName = "Hopper"; request.Email = "grace@example.com";
        request.Street1 = "2 Navy Way"; request.City = "Arlington"; request.Zipcode = "22201"; request.State = PRIVETEC.Shared.Enums.USState.TX;
        return request;
    }

    // A token request (AddToken and GetToken, as stored cards and plans send) needs no amount; a sale
    // that adds no token needs one, and reports both the amount and the customer messages without it.
    [Fact]
    public void A_sale_without_a_token_needs_an_amount_and_a_token_request_does_not()
    {
        var token = Cardholder(new LightboxTokenRequest());
        var sale = Cardholder(new LightboxTokenRequest { AddToken = false, GetToken = false });

        Assert.True(token.ValidationResult.IsValid);
        Assert.Equal(["Customer is required", "Amount is required"], Messages(sale.ValidationResult));
        sale.Amount = 12m;
        Assert.True(sale.ValidationResult.IsValid);
    }

    [Fact]
    public void A_negative_amount_is_refused_even_on_a_token_request()
    {
        var request = Cardholder(new LightboxTokenRequest { Amount = -1m });

        Assert.Equal(["Amount cannot be negative"], Messages(request.ValidationResult));
    }

    // The transactions search: a reversed range reports the required-date and the range messages;
    // more than 31 days, or a minimum over the maximum, is refused; a future end date too.
    [Fact]
    public void A_reversed_transaction_search_range_reports_both_date_messages()
    {
        var today = DateTime.Today.ToDateOnly();
        var reversed = new QueryTransactionsRequest { SearchStartDate = today, SearchEndDate = today.AddDays(-1) };

        Assert.Equal(["Start Date or End Date is required", "Start Date must be before than End Date"], Messages(reversed.ValidationResult));
    }

    [Fact]
    public void A_transaction_search_over_31_days_or_with_minimum_over_maximum_is_refused()
    {
        var today = DateTime.Today.ToDateOnly();
        var request = new QueryTransactionsRequest { SearchStartDate = today.AddDays(-32), SearchEndDate = today, MinAmount = 10m, MaxAmount = 5m };

        Assert.Equal(["Minimum Amount must be less than Maximum Amount", "Date Range cannot be over 31 days"], Messages(request.ValidationResult));
        request.SearchStartDate = today.AddDays(-31);
        request.MaxAmount = 10m;
        Assert.True(request.ValidationResult.IsValid);
    }

    [Fact]
    public void A_transaction_search_ending_after_today_is_refused()
    {
        var request = new QueryTransactionsRequest { SearchEndDate = DateTime.Today.AddDays(1).ToDateOnly() };

        Assert.Equal(["Start and End Dates cannot be after today's date"], Messages(request.ValidationResult));
    }

    [Fact]
    public void A_batch_filter_with_dates_or_amounts_the_wrong_way_round_is_refused()
    {
        var request = new BatchesRequest
        {
            BatchDateAfter = new DateOnly(2026, 3, 2), BatchDateBefore = new DateOnly(2026, 3, 1), MinimumAmount = 10m, MaximumAmount = 9m,
        };

        Assert.Equal(["Batches After Date cannot be after Batches Before Date", "Minimum Amount cannot exceed Maximum Amount"], Messages(request.ValidationResult));
    }

    // Invoice totals: the subtotal sums units x price, taxes each line's percent, both rounded to
    // cents; a line without units counts nothing.
    [Fact]
    public void Invoice_totals_sum_the_lines_and_their_taxes_rounded_to_cents()
    {
        var invoice = new Invoice
        {
            LineItems =
            [
                new() { UnitDescription = "Consulting", Units = 3, UnitPrice = 33.333m, TaxPercent = 8.25m },
                new() { UnitDescription = "Travel", Units = 1, UnitPrice = 20m },
                new() { UnitDescription = "Not yet counted", UnitPrice = 999m },
            ],
        };

        Assert.Equal(120m, invoice.Amount);
        Assert.Equal(8.25m, invoice.Taxes);
        Assert.Equal(128.25m, invoice.Total);
    }

    [Fact]
    public void An_invoice_needs_a_due_date_a_line_and_a_tax_percent_of_at_most_100()
    {
        var empty = new Invoice { InvoiceNumber = 1001 };
        var overTaxed = new Invoice { InvoiceNumber = 1001, DueDate = DateTime.Today, LineItems = [new() { UnitDescription = "Item", Units = 1, UnitPrice = 1m, TaxPercent = 101m }] };

        Assert.Equal(["Due Date is required", "Invoices must have at least one line item"], Messages(empty.ValidationResult));
        Assert.Equal(["Tax Percent must be between 0 and 100"], Messages(overTaxed.ValidationResult));
    }

    // The gateway's result message decides the outcome the pages show.
    [Fact]
    public void Gateway_result_messages_map_to_approved_partial_or_declined()
    {
        Assert.Equal(TransactionResponseStatus.Approved, "APPROVAL".TransactionStatus());
        Assert.Equal(TransactionResponseStatus.Approved, "APPROBAT".TransactionStatus());
        Assert.Equal(TransactionResponseStatus.Partial, "PARTIAL APPROVAL".TransactionStatus());
        Assert.Equal(TransactionResponseStatus.Declined, "DECLINED".TransactionStatus());
    }

    // Updating a plan copies its schedule: a Semimonthly plan kept Semimonthly keeps the subtype it is sent.
    [Fact]
    public void Updating_a_semimonthly_plan_keeps_the_semimonthly_subtype_sent()
    {
        var current = new UpdateRecurringPaymentRequest { BillingCycle = BillingCyclePeriod.Semimonthly, SemiMonthlyBilling = SemiMonthlyBillingType.FirstAndFifteenth };

        current.UpdateRecurring(new UpdateRecurringPaymentRequest { BillingCycle = BillingCyclePeriod.Semimonthly, SemiMonthlyBilling = SemiMonthlyBillingType.FifteenthAndEndOfMonth });

        Assert.Equal(SemiMonthlyBillingType.FifteenthAndEndOfMonth, current.SemiMonthlyBilling);
        Assert.DoesNotContain("Semi-monthly billing cycle subtype is required", Messages(current.ValidationResult));
    }

    // A DCC markup's JSON text spells out its two-decimal value, both ways.
    [Fact]
    public void A_dcc_markup_of_2_85_travels_as_TWO_POINT_EIGHT_FIVE()
    {
        Assert.Equal("\"TWO_POINT_EIGHT_FIVE\"", JsonSerializer.Serialize(DCCMarkUp.TWO_POINT_EIGHT_FIVE));
        Assert.Equal(DCCMarkUp.TWO_POINT_EIGHT_FIVE, JsonSerializer.Deserialize<DCCMarkUp>("\"TWO_POINT_EIGHT_FIVE\""));
    }

    // A stored card is valid until its expiry month's last day is within 31 days, expiring until that
    // day, expired after it or without a date.
    [Fact]
    public void A_stored_card_is_valid_expiring_or_expired_by_its_expiry_months_last_day()
    {
        var thisMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

        Assert.Equal(StoredCardStatus.Expiring, new StoredCard { ExpirationDate = thisMonth }.Status);
        Assert.Equal(StoredCardStatus.Valid, new StoredCard { ExpirationDate = thisMonth.AddMonths(2) }.Status);
        Assert.Equal(StoredCardStatus.Expired, new StoredCard { ExpirationDate = thisMonth.AddMonths(-1) }.Status);
        Assert.Equal(StoredCardStatus.Expired, new StoredCard().Status);
    }

    // A stored card's Edit Mode starts from the update request built from the card: it carries the
    // card's expiry, so the request is valid (and Update enabled) before anything is typed.
    [Fact]
    public void The_update_request_built_from_a_stored_card_carries_its_expiry()
    {
        var card = new StoredCard
        {
            ExpirationDate = DateTime.Today.AddYears(1), FirstName = "Grace", LastName = "Hopper", Email = "grace@example.com",
            Address = new("2 Navy Way", null, "Arlington", "22201", PRIVETEC.Shared.Enums.USState.TX, PRIVETEC.Shared.Enums.Country.US),
        };

        var request = card.UpdateStoredCardRequest();

        Assert.Equal(card.ExpirationDate, request.ExpirationDate);
        Assert.Empty(Messages(request.ValidationResult));
    }
}
