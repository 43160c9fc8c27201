using System.Net.Http.Json;
using System.Text.RegularExpressions;
using Bunit;
using PRIVETEC.BusinessPortal.Client.Pages.Billing;
using PRIVETEC.BusinessPortal.Client.Pages.Billing.Tables;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Garridex.Billing;
using PRIVETEC.Shared.Models.Billing;
using PRIVETEC.Shared.Plaid.DTOs;
using PRIVETEC.Tests.Api;
using Xunit;

namespace PRIVETEC.Tests.BusinessPortalClient;

/// <summary>
/// /statements and /statements/{id}: billing statements and pricing as the billing system puts them
/// into the API stand-in, and bank accounts linked through the Plaid Link interop.
/// </summary>
public class StatementsTests : IDisposable
{
    /// <summary>
    /// A fixed id, so the detail test can open the November statement by id. December gets a fresh
    /// Guid because no test looks it up.
    /// </summary>
    private static readonly Guid November = Guid.Parse("11111111-2222-3333-4444-555555555555");
    private readonly PortalApiFactory _api = new();

    public void Dispose() => _api.Dispose();

    /// <summary>
    /// November: merchant 123 + 10 + 2.50 = 135.50; payroll charges 18 + 8 + 2 + 3 = 31 under the
    /// 40 minimum bill 40; less 5 of credits: 170.50. December: 60 of payroll over the minimum.
    /// </summary>
    private static Task PutStatements(HttpClient http) => ClientScreens.PutRecords(http, "BillingStatement", new object[]
    {
        new
        {
            publicId = November, billedBy = BilledBy.Garridex, status = BillingStatementStatus.Finalized, billingMonth = new DateTime(2026, 11, 1),
            merchantDiscountCharges = new[] { new { mid = "8001", category = 0, discountRate = 0.0295m, discountFee = 0.10m, volume = 4000m, transactions = 50, charge = 123m } },
            merchantFeeCharges = new[] { new { mid = "8001", category = "Statement", description = "Monthly statement fee", fee = 10m, units = 1, charge = 10m } },
            merchantMinimumCharges = new[] { new { mid = "8001", minimumMet = false, minimum = 25m, charge = 2.5m } },
            payrollCharges = new[] { new { category = 0, rate = 6m, total = 3, charge = 18m }, new { category = 1, rate = 4m, total = 2, charge = 8m } },
            payrollNextDayCharges = new[] { new { payrollId = "pay_1", payday = new DateTime(2026, 11, 14), rate = 1m, total = 2, charge = 2m } },
            payrollFeeCharges = new[] { new { category = "Filing", description = "W-2 filing", fee = 3m, units = 1, charge = 3m } },
            payrollMinimum = 40m, credits = 5m,
        },
        new
        {
            publicId = Guid.NewGuid(), billedBy = BilledBy.Garridex, status = BillingStatementStatus.Draft, billingMonth = new DateTime(2026, 12, 1),
            payrollCharges = new[] { new { category = 0, rate = 6m, total = 10, charge = 60m } },
            payrollMinimum = 40m, credits = 0m,
        },
    });

    [Fact]
    public async Task Statements_lists_each_statement_with_its_totals_and_the_payroll_pricing_being_agreed()
    {
        // Each test signs in with its own email. The returned client is reused for every later put
        // and for rendering.
        var http = await _api.SignedIn("statements@example.com");
        await PutStatements(http);
        // Moves the business's payroll onboarding to the pricing-agreement step before the pricing
        // is stored. The page is expected to show payroll pricing at that step.
        await http.PostAsJsonAsync("Business/UpdatePayrollStep", new { businessPId = await ClientScreens.BusinessId(http), step = (int)CheckOnboardingStep.PricingAgreement });
        await ClientScreens.PutRecords(http, "PayrollPricing", new { employeeRate = 6m, contractorRate = 4m, nextDayPayrollRate = 1m, minimum = 40m });
        await using var screens = new ClientScreens(http, AuthRole.Admin);

        // The list loads asynchronously, so no assertion reads the markup until WaitForAssertion
        // has retried and seen the November total.
        var page = screens.Render<_Billing>();

        page.WaitForAssertion(() => Assert.Contains("$170.50", page.Markup));
        // Only statement rows carry a "Month, 2026" label, so this filter drops header and pricing
        // rows. Two rows are expected, one per statement put.
        var rows = page.FindAll("tr").Select(row => row.TextContent).Where(text => text.Contains(", 2026")).ToList();
        Assert.Equal(2, rows.Count);
        // The newer December statement is expected first. With no merchant lines, its row reads
        // merchant $0.00, payroll $60.00 and total $60.00.
        Assert.Contains("December, 2026", rows[0]);
        // Whitespace is removed so the three money cells can be matched as one string, whatever
        // the cell layout.
        Assert.Contains("$0.00$60.00$60.00", Regex.Replace(rows[0], @"\s+", ""));
        // The row shows payroll as $40.00, the minimum rather than the 31 charged. The total of
        // $170.50 already has the 5 of credits taken off.
        Assert.Contains("$135.50$40.00$170.50", Regex.Replace(rows[1], @"\s+", ""));
        // The pricing panel gets its own wait, since it can arrive after the statement rows. Only
        // employee pricing was stored, so the merchant section shows its empty message.
        page.WaitForAssertion(() => Assert.Contains("Employee Rate ($/mo)", page.Markup));
        Assert.Contains("$6.00", page.Markup);
        Assert.Contains("No Available Merchant Pricing", page.Markup);
    }

    [Fact]
    public async Task A_statement_shows_its_lines_the_payroll_minimum_credits_and_total()
    {
        var http = await _api.SignedIn("statement@example.com");
        await PutStatements(http);
        await using var screens = new ClientScreens(http, AuthRole.Admin);

        // Opens the detail page for the November statement by its fixed id.
        var page = screens.Render<_ViewBillingStatement>(p => p.Add(x => x.BillingStatementPId, November));

        page.WaitForAssertion(() => Assert.Contains("Totals", page.Markup));
        // The statement's lines and totals are read from the first MudPaper on the page.
        var text = page.Find("div.mud-paper").TextContent;
        // These strings come from the fee and next-day payroll lines. The payday 2026-11-14 is
        // shown as "Nov 14, 2026".
        foreach (var line in new[] { "November, 2026", "Monthly statement fee", "W-2 filing", "pay_1", "Nov 14, 2026" })
            Assert.Contains(line, text);
        // With whitespace stripped, the totals block must read merchant 135.50, payroll 40.00 (the
        // minimum), credits 5.00 and total 170.50, in that order.
        Assert.Contains("MerchantSubtotal:$135.50PayrollSubtotal:$40.00Credits:$5.00Total:$170.50", Regex.Replace(text, @"\s+", ""));
    }

    /// <summary>
    /// Add Bank Account opens Plaid Link through PlaidInterop with a link token; Link's public token
    /// comes back through PlaidOnSuccessCallbackEdit, the edit button's update through
    /// PlaidOnSuccessCallbackUpdate.
    /// </summary>
    [Fact]
    public async Task A_bank_account_linked_and_then_updated_through_Plaid_Link_is_listed()
    {
        var http = await _api.SignedIn("bank@example.com");
        await using var screens = new ClientScreens(http, AuthRole.Admin);
        var table = screens.Render<BankAccountsTable>();

        table.WaitForAssertion(() => Assert.Contains("Add Bank Account", table.Markup));
        // Single() fails the test if the table shows more or fewer than one Add Bank Account
        // button.
        table.FindAll("button").Single(b => b.TextContent.Contains("Add Bank Account")).Click();
        // bUnit records JS calls without running them. The wait retries until exactly one
        // intializeLink call has been made.
        table.WaitForAssertion(() => screens.Context.JSInterop.VerifyInvoke("PlaidInterop.intializeLink"));
        var open = screens.Context.JSInterop.VerifyInvoke("PlaidInterop.intializeLink");
        // The second argument names the .NET callback that Link will call on success, and the
        // third is a link token starting with "link-".
        Assert.Equal("PlaidOnSuccessCallbackEdit", open.Arguments[1]);
        Assert.StartsWith("link-", (string)open.Arguments[2]!);
        // Calls the success handler on the renderer's dispatcher, as the JS callback would, with a
        // made-up public token and metadata.
        await table.InvokeAsync(() => table.Instance.CreateBankAccount("public-1", Metadata("First Bank", "Checking", "0000")));

        table.WaitForAssertion(() => Assert.Contains("Checking ••••0000", table.Markup));
        Assert.Contains("First Bank", table.Markup);

        // The first button in the table body is the new row's edit button. Clicking it must make a
        // second intializeLink call.
        table.Find("tbody button").Click();
        table.WaitForAssertion(() => screens.Context.JSInterop.VerifyInvoke("PlaidInterop.intializeLink", 2));
        // VerifyInvoke with a count of 2 returns both calls, and index 1 is the one the edit
        // button made.
        var update = screens.Context.JSInterop.VerifyInvoke("PlaidInterop.intializeLink", 2)[1];
        Assert.Equal("PlaidOnSuccessCallbackUpdate", update.Arguments[1]);
        await table.InvokeAsync(() => table.Instance.UpdateBankAccount("public-2", Metadata("First Bank & Trust", "Operating", "1234")));

        table.WaitForAssertion(() => Assert.Contains("Operating ••••1234", table.Markup));
        // The ampersand appears HTML-encoded in the markup.
        Assert.Contains("First Bank &amp; Trust", table.Markup);
        // The old account name is gone, so the update replaces the linked account rather than
        // adding a second one.
        Assert.DoesNotContain("Checking", table.Markup);
    }

    /// <summary>
    /// Builds Link metadata for one account under one institution, with a random account id.
    /// </summary>
    private static LinkMetadata Metadata(string bank, string account, string mask) => new()
    {
        Institution = new() { Name = bank },
        Accounts = [new() { Id = Guid.NewGuid().ToString(), Name = account, Mask = mask }],
    };

    /// <summary>
    /// The payroll minimum is a floor under the payroll charges (next-day and fee lines count toward
    /// it), a statement without one bills the charges, and credits come off last, even below zero.
    /// </summary>
    [Fact]
    public void Payroll_minimum_is_a_floor_and_credits_come_off_the_total_last()
    {
        // Payroll lines total 20 + 5 + 5 = 30, under the 40 minimum, so PayrollSubtotal is
        // expected to be 40.
        var underMinimum = new BillingStatementModel
        {
            PayrollCharges = [new() { Charge = 20m }],
            PayrollNextDayCharges = [new() { Charge = 5m }],
            PayrollFeeCharges = [new() { Charge = 5m }],
            PayrollMinimum = 40m,
        };
        // 45 is over the minimum of 40, so the charge itself is billed.
        var overMinimum = new BillingStatementModel { PayrollCharges = [new() { Charge = 45m }], PayrollMinimum = 40m };
        var noMinimum = new BillingStatementModel { PayrollCharges = [new() { Charge = 12m }] };
        // Merchant fees of 10 less credits of 25 give a total of -15. The total is not clamped at
        // zero.
        var credited = new BillingStatementModel { MerchantFeeCharges = [new() { Charge = 10m }], Credits = 25m };

        Assert.Equal(40m, underMinimum.PayrollSubtotal);
        Assert.Equal(45m, overMinimum.PayrollSubtotal);
        Assert.Equal(12m, noMinimum.PayrollSubtotal);
        Assert.Equal(0m, noMinimum.MerchantSubtotal);
        Assert.Equal(-15m, credited.Total);
    }
}
