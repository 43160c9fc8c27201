using System.Text.Json.Nodes;
using Bunit;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using PortalApi;
using PRIVETEC.BusinessPortal.RazorLib.HealthInsurance;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.BusinessPortal.RazorLib.RetirementPlans;
using PRIVETEC.BusinessPortal.RazorLib.WorkersComp;
using PRIVETEC.BusinessPortal.Shared.Payroll.Company;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;
using PRIVETEC.Shared.Company;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.JsInterop;
using PRIVETEC.Shared.RazorLib.Lending;
using PRIVETEC.Tests.Api;
using Xunit;

namespace PRIVETEC.Tests.Integrations;

/// <summary>
/// /lending, /health-insurance, /retirement-plans and /workers-compensation, each opened as the router
/// opens it (the page in its layout) for a new user, against the API stand-in.
/// </summary>
public class OtherProductPagesTests : IDisposable
{
    private readonly PortalApiFactory _api = new();

    public void Dispose() => _api.Dispose();

    /// <summary>
    /// Creates a payroll company for the business and fails the test with the API's message if that
    /// fails.
    /// </summary>
    private static async Task<HttpClient> WithPayrollCompany(HttpClient http)
    {
        var added = await new CompanyService(http).Add(new CreateCompanyRequest(null, new CheckCompany { LegalName = "Analytical Engines LLC" }));
        Assert.True(added.Succeeded, added.Error?.Message);
        return http;
    }

    /// <summary>
    /// Passes the page as the layout's Body, so the layout's own loading runs as it does under the
    /// router.
    /// </summary>
    private static IRenderedComponent<OtherProductLayout> Open<TPage>(BunitContext ctx) where TPage : IComponent =>
        ctx.Render<OtherProductLayout>(p => p.Add(x => x.Body, b => { b.OpenComponent<TPage>(0); b.CloseComponent(); }));

    [Fact]
    public async Task Workers_comp_opened_directly_loads_the_business_opens_the_integration_and_connects_Upscope()
    {
        var http = await WithPayrollCompany(await _api.SignedIn("ada@example.com"));
        await using var ctx = ClientScreens.Context(http);

        var page = Open<_WorkersComp>(ctx);

        // Waits up to 5 seconds for the onboarding component's second argument, a URL containing
        // the workers' comp integration-link path.
        page.WaitForAssertion(() => Assert.Contains("/WorkersComp/GetIntegrationLink/", ctx.JSInterop.VerifyInvoke("CheckOnboard.component").Arguments[1]!.ToString()), TimeSpan.FromSeconds(5));
        var upscope = ctx.JSInterop.VerifyInvoke("UpscopeSession.connect");
        // Skips the first argument and expects the user's full name and email.
        Assert.Equal(["Ada Lovelace", "ada@example.com"], upscope.Arguments.Skip(1));
    }

    [Fact]
    public async Task Health_insurance_opens_the_benefits_component_and_reloads_the_company_when_it_closes()
    {
        var http = await WithPayrollCompany(await _api.SignedIn("ada@example.com"));
        await using var ctx = ClientScreens.Context(http);

        var page = Open<_HealthInsurance>(ctx);
        page.WaitForAssertion(() => ctx.JSInterop.VerifyInvoke("CheckOnboard.component"), TimeSpan.FromSeconds(5));
        var opened = ctx.JSInterop.VerifyInvoke("CheckOnboard.component");
        // The first argument is the .NET object reference the component holds. Calling
        // OnboardClosed on it stands in for the component closing.
        await ((DotNetObjectReference<CompanyOnboardJsInterop>)opened.Arguments[0]!).Value.OnboardClosed();

        Assert.Contains("/BenefitsProvider/GetComponentLink/", opened.Arguments[1]!.ToString());
        // After the close, the company state must hold a company again.
        Assert.NotNull(ctx.Services.GetRequiredService<IState<CompanyState>>().Value.Company);
    }

    [Fact]
    public async Task Retirement_plans_without_a_payroll_company_asks_to_start_payroll_onboarding_and_opens_nothing()
    {
        await using var ctx = ClientScreens.Context(await _api.SignedIn("ada@example.com"));

        var page = Open<_RetirementPlans>(ctx);

        page.WaitForAssertion(() => Assert.Contains("Start Payroll Onboarding", page.Markup), TimeSpan.FromSeconds(5));
        Assert.Contains("Payroll is required", page.Markup);
        // With no payroll company, no onboarding component call may be made.
        Assert.Empty(ctx.JSInterop.Invocations["CheckOnboard.component"]);
    }

    [Fact]
    public async Task Lending_records_which_way_the_user_went_to_the_lender()
    {
        var http = await _api.SignedIn("ada@example.com");
        await using var ctx = ClientScreens.Context(http);

        var page = ctx.Render<LendingDisplay>();
        page.Find("a.btn-prequalify").Click();
        page.Find("a.btn-apply").Click();

        var store = _api.Services.GetRequiredService<PortalStore>();
        var business = store.Businesses.Keys.Single();
        // Each click records one tracking action. The values are sorted so the order of the clicks
        // does not matter.
        page.WaitForAssertion(() => Assert.Equal(["Application", "Prequalification"],
            store.Collection($"{business}/Tracking").Values.Select(record => record["action"]!.ToString()).Order()));
    }
}
