using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;
using PRIVETEC.BusinessPortal.Shared.Payroll.Company;
using PRIVETEC.BusinessPortal.Shared.Payroll.Onboard;
using PRIVETEC.Shared.Business;
using PRIVETEC.Shared.Company;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Tests.Api;
using Xunit;

namespace PRIVETEC.Tests.Payroll;

/// <summary>
/// Payroll onboarding through 003's services against the API stand-in: the company needs attention
/// until the provider's onboarding component is done and the business has completed its steps, and
/// is live after that (what PayrollLayout waits for before it shows the /payroll pages).
/// </summary>
public class PayrollOnboardTests : IDisposable
{
    private readonly PortalApiFactory _api = new();

    public void Dispose() => _api.Dispose();

    [Fact]
    public async Task A_company_goes_live_once_its_onboarding_component_and_steps_are_done()
    {
        var http = await _api.SignedIn("ada@example.com");
        var companies = new CompanyService(http);
        var business = (await new BusinessService(http).Get(null)).Data;
        await companies.Add(new CreateCompanyRequest(business.PublicId, new CheckCompany { LegalName = "Analytical Engines LLC" }));
        var before = (await companies.Get(business.PublicId)).Data;

        var link = await new OnboardService(http).GetCompanyOnboardLink(business.PublicId, "CEO");
        await http.PostAsync(link.Data!.Url, null);
        var stepped = await new BusinessService(http).UpdatePayrollStep(new UpdatePayrollStepRequest(business.PublicId, CheckOnboardingStep.Completed));
        var after = (await companies.Get(business.PublicId)).Data;

        Assert.Equal(CheckImplementationStatus.NeedsAttention, before.Implementation!.Status);
        Assert.Equal(3, before.Onboard!.RemainingSteps!.Count);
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

        Assert.Equal(("Difference Engines Inc", "Engines", "office@engines.example", "London"), (company.LegalName, company.TradeName, company.Email, company.Address.City));
        Assert.StartsWith("com_", company.Id);
    }
}
