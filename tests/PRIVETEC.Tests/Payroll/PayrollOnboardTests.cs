/*
 * Takes a signed-in account through payroll onboarding, first through the portal's business,
 * company and onboarding services and then through the rendered onboarding wizard. The service
 * tests create a company, change the business's payroll step, and read the company back to compare
 * its status and fields. The wizard tests set the payroll step first, then build ClientScreens and
 * load the logged-in user, so OnboardOverview reads that step when it renders. The last test
 * drives TabSteps on its own with two empty panels.
 */
using Bunit;
using Fluxor;
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;
using PRIVETEC.BusinessPortal.Shared.Payroll.Company;
using PRIVETEC.BusinessPortal.Shared.Payroll.Onboard;
using PRIVETEC.Shared.Business;
using PRIVETEC.Shared.Client.Store.Queries.Users;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Company;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.RazorLib.OnboardPayroll.Components;
using PRIVETEC.Shared.RazorLib.OnboardPayroll.Steps;
using PRIVETEC.Shared.RazorLib.Shared.TabSteps;
using PRIVETEC.Tests.Api;
using PRIVETEC.Tests.BusinessPortalClient;
using Microsoft.AspNetCore.Components;
using Xunit;

namespace PRIVETEC.Tests.Payroll;

/// <summary>
/// Payroll onboarding through 003's services against the API stand-in: the company needs attention
/// until the provider's onboarding component is done and the business has completed its steps, and
/// is live after that (what PayrollLayout waits for before it shows the /payroll pages). The onboarding
/// wizard opens on the step the business has reached, and shows that step in progress.
/// </summary>
public class PayrollOnboardTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so every test gets its own API factory, and
    /// Dispose tears it down afterwards.
    /// </summary>
    private readonly PortalApiFactory _api = new();

    public void Dispose() => _api.Dispose();

    [Fact]
    public async Task A_company_goes_live_once_its_onboarding_component_and_steps_are_done()
    {
        var http = await _api.SignedIn("ada@example.com");
        var companies = new CompanyService(http);
        // Get(null) returns the signed-in account's business, whose PublicId keys the company
        // calls.
        var business = (await new BusinessService(http).Get(null)).Data;
        await companies.Add(new CreateCompanyRequest(business.PublicId, new CheckCompany { LegalName = "Analytical Engines LLC" }));
        // Read before the onboarding component and the step are done, for the NeedsAttention and
        // three-remaining-steps asserts.
        var before = (await companies.Get(business.PublicId)).Data;

        var link = await new OnboardService(http).GetCompanyOnboardLink(business.PublicId, "CEO");
        // The returned URL is posted to with no body, as a finished onboarding component would be,
        // before the step is set; the company is read again only after both.
        await http.PostAsync(link.Data!.Url, null);
        var stepped = await new BusinessService(http).UpdatePayrollStep(new UpdatePayrollStepRequest(business.PublicId, CheckOnboardingStep.Completed));
        var after = (await companies.Get(business.PublicId)).Data;

        Assert.Equal(CheckImplementationStatus.NeedsAttention, before.Implementation!.Status);
        Assert.Equal(3, before.Onboard!.RemainingSteps!.Count);
        // The error message is passed as the assert message, so a failed step update reports why.
        Assert.True(stepped.Succeeded, stepped.Error?.Message);
        Assert.Equal(CheckOnboardStatus.Completed, after.Onboard!.Status);
        Assert.Equal(CheckImplementationStatus.Completed, after.Implementation!.Status);
    }

    [Fact]
    public async Task The_company_sent_at_onboarding_is_the_one_read_back()
    {
        var http = await _api.SignedIn("ada@example.com");
        var companies = new CompanyService(http);
        var business = (await new BusinessService(http).Get(null)).Data;
        await companies.Add(new CreateCompanyRequest(business.PublicId, new CheckCompany
        {
            LegalName = "Difference Engines Inc", TradeName = "Engines", Email = "office@engines.example", Address = new() { City = "London" },
        }));

        var company = (await companies.Get(business.PublicId)).Data;

        // One tuple comparison checks all four fields, and a mismatch prints both tuples.
        Assert.Equal(("Difference Engines Inc", "Engines", "office@engines.example", "London"), (company.LegalName, company.TradeName, company.Email, company.Address.City));
        // The id is assigned by the API, not sent, and carries the com_ prefix.
        Assert.StartsWith("com_", company.Id);
    }

    [Fact]
    public async Task At_the_pricing_agreement_step_the_wizard_opens_on_the_implementation_panel()
    {
        var http = await _api.SignedIn("ada@example.com");
        var businesses = new BusinessService(http);
        // The step is saved before ClientScreens is built, so the business the client loads
        // already stands at PricingAgreement.
        await businesses.UpdatePayrollStep(new UpdatePayrollStepRequest((await businesses.Get(null)).Data.PublicId, CheckOnboardingStep.PricingAgreement));
        await using var screens = new ClientScreens(http);
        await screens.Service<LoggedInUserQueries>().Get(); // as sign-in does
        // A wizard that re-renders without end would overflow the test host's stack: the stub of its sixth step
        // (Contractors) steps the business back after 50 renders, which ends that and fails the test instead.
        var renders = 0;
        // The stub renders an empty TabStepsPanel, so the wizard still has a panel at that step's
        // place; after 50 renders it moves the stored step to Questionnaire.
        screens.Context.ComponentFactories.AddStub<ContractorsStep>(b =>
        {
            b.OpenComponent<TabStepsPanel>(0);
            b.CloseComponent();
            if (++renders > 50) screens.Service<IState<BusinessState>>().Value.SelectedBusiness!.CheckOnboardingStep = CheckOnboardingStep.Questionnaire;
        });

        var wizard = screens.Render<OnboardOverview>();

        // ActiveTab is null until the panels register, so the title check retries until the wizard
        // has settled.
        wizard.WaitForAssertion(() => Assert.Equal("Implementation", wizard.FindComponent<TabSteps>().Instance.ActiveTab?.Title));
    }

    [Fact]
    public async Task At_the_company_step_the_company_panel_shows_in_progress()
    {
        var http = await _api.SignedIn("ada@example.com");
        var businesses = new BusinessService(http);
        await businesses.UpdatePayrollStep(new UpdatePayrollStepRequest((await businesses.Get(null)).Data.PublicId, CheckOnboardingStep.CompanyInfo));
        await using var screens = new ClientScreens(http);
        await screens.Service<LoggedInUserQueries>().Get(); // as sign-in does

        var wizard = screens.Render<OnboardOverview>();

        wizard.WaitForAssertion(() => Assert.Equal("Company", wizard.FindComponent<TabSteps>().Instance.ActiveTab?.Title));
        // Single fails if no panel, or more than one, has the title Company.
        var company = wizard.FindComponents<TabStepsPanel>().Single(p => p.Instance.Title == "Company").Instance;
        // The step the business stands at is shown in progress and is not disabled.
        Assert.Equal((StepStatus.InProgress, false), (company.Status, company.IsDisabled));
    }

    [Fact]
    public async Task Stepping_forward_and_back_in_the_wizard_reports_each_step_change_once()
    {
        await using var screens = new ClientScreens(await _api.SignedIn("ada@example.com"));
        var changes = 0;
        // Two empty panels give one step forward and one back; each activation increments the
        // counter.
        var steps = screens.Render<TabSteps>(p => p.Add(x => x.OnTabActivation, () => changes++).Add(x => x.PanelsContent, (RenderFragment)(b =>
        {
            b.OpenComponent<TabStepsPanel>(0);
            b.CloseComponent();
            b.OpenComponent<TabStepsPanel>(1);
            b.CloseComponent();
        })));

        // InvokeAsync runs the tab changes on the renderer's dispatcher, as a click would.
        await steps.InvokeAsync(steps.Instance.ActivateNextTab);
        await steps.InvokeAsync(steps.Instance.ActivatePreviousTab);

        // One change reported for each move, so two in all, with no duplicate on either move.
        Assert.Equal(2, changes);
    }
}
