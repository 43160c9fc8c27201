/*
 * Drives the benefits and deductions store from end to end. A test signs in through
 * PortalApiFactory and adds two employees. It then builds a bUnit context whose services hold the
 * client services and a Fluxor store. Through the command classes it adds and edits a company
 * benefit, an employee benefit and a miscellaneous deduction, then reads them back through the
 * query classes and the store's state. A second test checks CheckMiscellaneous's own
 * ValidationResult directly, with no store or API.
 */
using Bunit;
using Fluxor;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using PRIVETEC.BusinessPortal.Shared.Payroll.Benefit;
using PRIVETEC.BusinessPortal.Shared.Payroll.Deduction;
using PRIVETEC.Shared.Client;
using PRIVETEC.Shared.Client.Payroll.Benefit;
using PRIVETEC.Shared.Client.Payroll.Deduction;
using PRIVETEC.Shared.Client.Payroll.Employee;
using PRIVETEC.Shared.Client.Store;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Benefit;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Deduction;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Benefit;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Deduction;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyBenefitCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.MiscellaneousDeductionCase;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.RazorLib;
using PRIVETEC.Tests.Api;
using Xunit;

namespace PRIVETEC.Tests.Payroll;

/// <summary>
/// /payroll/benefits and /payroll/deductions through the store's commands and queries over 003's
/// services against the API stand-in: a company benefit and an employee's deduction are added, edited
/// and listed, and an employee's list holds only that employee's; then the miscellaneous deduction
/// form's rules.
/// </summary>
public class PayrollBenefitDeductionTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so each test gets its own factory, and
    /// Dispose releases it afterwards.
    /// </summary>
    private readonly PortalApiFactory _api = new();

    public void Dispose() => _api.Dispose();

    [Fact]
    public async Task Benefits_and_deductions_are_added_edited_and_listed_per_company_and_per_employee()
    {
        // Every service call in this test, and the store built below, goes through this one
        // signed-in client.
        var http = await _api.SignedIn("ada@example.com");
        var employees = new EmployeeService(http);
        var grace = (await employees.Add(new EmployeeDto { FirstName = "Grace", LastName = "Hopper", Email = "grace@example.com" })).Data;
        var alan = (await employees.Add(new EmployeeDto { FirstName = "Alan", LastName = "Turing", Email = "alan@example.com" })).Data;
        // await using disposes the bUnit context, and with it the services it built, when the test
        // ends.
        await using var ctx = Store(http);
        var services = ctx.Services;

        var companyBenefits = services.GetRequiredService<CompanyBenefitCommands>();
        // Loads the company benefits into state before the add, so the state assertion below sees
        // the list the add and update then changed.
        await services.GetRequiredService<CompanyBenefitQueries>().GetAll();
        // Data! expects the add to return the saved benefit; its Id links the employee benefit
        // added below.
        var dental = (await companyBenefits.Add(new CheckCompanyBenefit { Description = "Dental", BenefitType = CheckBenefitType.Dental_125, CompanyContributionAmount = 10 })).Data!;
        // The returned object is edited and sent back, so the state assertion expects 15 rather
        // than the 10 it was added with.
        dental.CompanyContributionAmount = 15;
        var edited = await companyBenefits.Update(dental);

        // This benefit goes to the second employee, so the first employee's benefit list read
        // below must come back empty.
        await services.GetRequiredService<EmployeeBenefitCommands>().Add(new CheckBenefit { Employee = alan.CheckEmployeeId, CompanyBenefit = dental.Id, Description = "Dental", EmployeePeriodAmount = 5 });
        var deductions = services.GetRequiredService<MiscellaneousDeductionCommands>();
        await services.GetRequiredService<DeductionQueries>().GetAll();
        // The amount of 20 per period, capped at 200, is the same pair the second test shows
        // passing validation.
        var uniform = (await deductions.Add(new CheckDeduction { Employee = grace.CheckEmployeeId, Description = "Uniform", SerializedType = CheckDeductionType.Miscellaneous, Miscellaneous = new() { Amount = 20, TotalAmount = 200 } })).Data!;
        uniform.Miscellaneous!.Amount = 25;
        var changed = await deductions.Update(uniform);
        // Both per-employee reads pass updateState: false, while the assertions below read the
        // stored company-wide lists.
        var gracesBenefits = await services.GetRequiredService<EmployeeBenefitQueries>().GetAllByEmployee(grace.PublicId, updateState: false);
        var gracesDeductions = await services.GetRequiredService<DeductionQueries>().GetAllByEmployee(grace.PublicId, updateState: false);

        Assert.True(edited.Succeeded, edited.Error?.Message);
        // Assert.Single both checks that the state holds exactly one benefit and returns it for
        // the amount check.
        Assert.Equal(15, Assert.Single(services.GetRequiredService<IState<CompanyBenefitState>>().Value.CompanyBenefits!).CompanyContributionAmount);
        Assert.True(changed.Succeeded, changed.Error?.Message);
        Assert.Equal(25, Assert.Single(services.GetRequiredService<IState<MiscellaneousDeductionState>>().Value.MiscellaneousDeductions).Miscellaneous!.Amount);
        Assert.Empty(gracesBenefits.Data!);
        Assert.Equal("Uniform", Assert.Single(gracesDeductions.Data!).Description);
    }

    [Fact]
    public void A_miscellaneous_deduction_by_amount_needs_a_positive_amount_and_a_cap_while_one_by_percent_may_go_uncapped()
    {
        // No Amount gives AMOUNT_REQUIRED and a zero Amount gives AMOUNT_INVALID. A missing
        // TotalAmount gives TOTAL_AMOUNT_INVALID even next to a valid amount.
        Assert.Contains(CheckMiscellaneousDeductionValidator.AMOUNT_REQUIRED, Errors(new CheckMiscellaneous { TotalAmount = 100 }));
        Assert.Contains(CheckMiscellaneousDeductionValidator.AMOUNT_INVALID, Errors(new CheckMiscellaneous { Amount = 0, TotalAmount = 100 }));
        Assert.Contains(CheckMiscellaneousDeductionValidator.TOTAL_AMOUNT_INVALID, Errors(new CheckMiscellaneous { Amount = 20 }));
        Assert.Empty(Errors(new CheckMiscellaneous { Amount = 20, TotalAmount = 200 }));

        // With ShowAmount false, a 5 percent deduction passes with no cap, while 120 gives
        // PERCENT_INVALID.
        var byPercent = new CheckMiscellaneous { ShowAmount = false, Percent = 5 };
        Assert.Empty(Errors(byPercent));
        byPercent.Percent = 120;
        Assert.Contains(CheckMiscellaneousDeductionValidator.PERCENT_INVALID, Errors(byPercent));
        // Percent is put back to a valid 5 so that the 0.5 cap's TOTAL_AMOUNT_INVALID is the error
        // under test.
        byPercent.Percent = 5;
        byPercent.TotalAmount = 0.5m;
        Assert.Contains(CheckMiscellaneousDeductionValidator.TOTAL_AMOUNT_INVALID, Errors(byPercent));
    }

    /// <summary>
    /// Only the messages are compared, which lets the assertions match the validator's message
    /// constants.
    /// </summary>
    private static IEnumerable<string> Errors(CheckMiscellaneous deduction) => deduction.ValidationResult.Errors.Select(e => e.ErrorMessage);

    /// <summary>The store and the client's services that the benefits and deductions pages use.</summary>
    private static BunitContext Store(HttpClient http)
    {
        var ctx = new BunitContext();
        // Loose mode makes unplanned JavaScript interop calls return defaults instead of throwing.
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        var services = ctx.Services;
        // An empty configuration satisfies any service that asks for IConfiguration.
        services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
        // The signed-in client is registered as the HttpClient, so the services resolved from here
        // send as that user.
        services.AddSingleton(http);
        services.AddTransient<IEmployeeService, EmployeeService>();
        services.AddTransient<IEmployeeBenefitService, EmployeeBenefitService>();
        services.AddTransient<ICompanyBenefitService, CompanyBenefitService>();
        services.AddTransient<IEmployeeDeductionService, EmployeeDeductionService>();
        // The shared helpers register the rest of the client, store and component services that
        // the pages rely on.
        services.InjectSharedClientServices();
        services.InjectSharedStoreServices();
        services.InjectSharedRazorLibServices();
        // Fluxor scans the store marker's assembly for its features, reducers and effects.
        services.AddFluxor(o => o.ScanAssemblies(typeof(ISharedClientStoreMarker).Assembly));
        // The store is initialized here, blocking on it, so that the tests can dispatch and read
        // state without rendering a store initializer component.
        services.GetRequiredService<IStore>().InitializeAsync().GetAwaiter().GetResult();
        return ctx;
    }
}
