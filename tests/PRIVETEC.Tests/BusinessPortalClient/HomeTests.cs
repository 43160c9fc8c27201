using System.Net.Http.Json;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using PortalApi;
using PRIVETEC.BusinessPortal.Client.Pages.Home;
using PRIVETEC.BusinessPortal.Client.Pages.Home.Components.General;
using PRIVETEC.BusinessPortal.Client.Pages.Home.Components.Payroll;
using PRIVETEC.BusinessPortal.Shared.Api.Plaid;
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Plaid.DTOs;
using PRIVETEC.Shared.Plaid.DTOs.Requests;
using PRIVETEC.Tests.Api;
using Xunit;

namespace PRIVETEC.Tests.BusinessPortalClient;

/// <summary>
/// / (home): the action items and the workers count, built from what the API stand-in holds for a
/// business in payroll onboarding.
/// </summary>
public class HomeTests : IDisposable
{
    private readonly PortalApiFactory _api = new();

    public void Dispose() => _api.Dispose();

    /// <summary>A new owner's business at the given payroll step, with its payroll company and workers.</summary>
    private async Task<HttpClient> BusinessInPayrollOnboarding(string email, CheckOnboardingStep step)
    {
        var http = await _api.SignedIn(email);
        await http.PostAsJsonAsync("Company/Add", new { company = new { legal_name = "Analytical Engines LLC" } });
        await http.PostAsJsonAsync("Business/UpdatePayrollStep", new { businessPId = await ClientScreens.BusinessId(http), step = (int)step });
        await http.PostAsJsonAsync("Employee/Add", new { firstName = "Charles", lastName = "Babbage", active = true });
        await http.PostAsJsonAsync("Employee/Add", new { firstName = "Mary", lastName = "Somerville", active = true });
        await http.PostAsJsonAsync("Employee/Add", new { firstName = "Gone", lastName = "Away", active = false });
        await http.PostAsJsonAsync("Contractor/Add", new { firstName = "Luigi", lastName = "Menabrea", active = true });
        return http;
    }

    [Fact]
    public async Task Home_lists_the_missing_billing_account_and_payroll_onboarding_and_counts_the_active_workers()
    {
        var http = await BusinessInPayrollOnboarding("home@example.com", CheckOnboardingStep.PricingAgreement);
        await using var screens = new ClientScreens(http, AuthRole.Admin, AuthRole.ViewAnalytics);

        var items = screens.Render<ActionItemsDisplay>();
        var workers = screens.Render<WorkersCount>();

        items.WaitForAssertion(() => Assert.Contains("Payroll onboarding is not completed", items.Markup));
        Assert.Contains("Billing account is required", items.Markup);
        workers.WaitForAssertion(() => Assert.Contains("Onboarding Incomplete", workers.Markup));
        Assert.Contains("Employees: 2", workers.Markup);
        Assert.Contains("Contractors: 1", workers.Markup);
    }

    /// <summary>
    /// A billing account that Plaid still has to verify is a critical billing item of its own, in
    /// place of the missing-account one; the unfinished payroll onboarding is an urgent payroll item.
    /// </summary>
    [Fact]
    public async Task An_unverified_billing_account_is_critical_and_unfinished_onboarding_urgent()
    {
        var http = await BusinessInPayrollOnboarding("verify@example.com", CheckOnboardingStep.PricingAgreement);
        var metadata = new LinkMetadata { Institution = new() { Name = "First Bank" }, Accounts = [new() { Id = "a1", Name = "Checking", Mask = "0000" }] };
        var item = (await new PlaidItemService(http).ExchangeToken(new ExchangeTokenRequest("public-1", metadata))).Data;
        item.PlaidAccounts[0].VerificationStatus = "pending_manual_verification";
        await new PlaidService(http).Update(item);
        await using var screens = new ClientScreens(http, AuthRole.Admin);

        var items = screens.Render<ActionItemsDisplay>();

        items.WaitForAssertion(() => Assert.Contains("Billing account is requires verification", items.Markup));
        Assert.DoesNotContain("Billing account is required", items.Markup);
        var rows = items.FindAll("div.d-flex.align-center.gap-4");
        Assert.Equal(2, rows.Count);
        Assert.Contains("Billing", rows[0].TextContent);
        Assert.Contains("mud-error-text", rows[0].QuerySelector("svg")!.ClassName);
        Assert.Contains("Payroll", rows[1].TextContent);
        Assert.Contains("mud-warning-text", rows[1].QuerySelector("svg")!.ClassName);
    }

    /// <summary>
    /// A business the API cannot find leaves none selected: the page still finishes loading and
    /// offers to start payroll.
    /// </summary>
    [Fact]
    public async Task Home_without_a_business_finishes_loading_and_offers_to_start_payroll()
    {
        var http = await _api.SignedIn("no-business@example.com");
        var store = _api.Services.GetRequiredService<PortalStore>();
        lock (store.Gate)
            store.Businesses.Clear();
        await using var screens = new ClientScreens(http, AuthRole.Admin);

        var home = screens.Render<_Home>();

        home.WaitForAssertion(() => Assert.Contains("Start Onboarding", home.Markup));
    }

    /// <summary>
    /// Billing items are for admins only, and a business still at its first payroll steps gets no
    /// payroll item yet.
    /// </summary>
    [Fact]
    public async Task A_non_admin_early_in_onboarding_has_no_action_items()
    {
        var http = await BusinessInPayrollOnboarding("early@example.com", CheckOnboardingStep.CompanyInfo);
        await using var screens = new ClientScreens(http, AuthRole.ViewAnalytics);

        var items = screens.Render<ActionItemsDisplay>();

        items.WaitForAssertion(() => Assert.Contains("No Action Items", items.Markup));
    }
}
