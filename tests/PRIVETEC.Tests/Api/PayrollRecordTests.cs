using System.Net.Http.Json;
using Microsoft.Extensions.DependencyInjection;
using PortalApi;
using PRIVETEC.BusinessPortal.Shared.Payroll.Contractor;
using PRIVETEC.BusinessPortal.Shared.Payroll.Onboard;
using PRIVETEC.BusinessPortal.Shared.Services.Account;
using PRIVETEC.BusinessPortal.Shared.Services.Garridex.PaystubsUser;
using PRIVETEC.Shared.Account;
using PRIVETEC.Shared.Client.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Requests.Payroll.Contractor;
using PRIVETEC.Shared.Requests.Payroll.Employee;
using Xunit;

namespace PRIVETEC.Tests.Api;

/// <summary>
/// The payroll workers' records through 006's EmployeeService and 003's ContractorService against the
/// API stand-in, with the provider's details and the paystubs portal accounts it answers for them.
/// </summary>
public class PayrollRecordTests : IDisposable
{
    private readonly PortalApiFactory _api = new();

    public void Dispose() => _api.Dispose();

    [Fact]
    public async Task An_added_employee_is_found_listed_and_changed()
    {
        var employees = new EmployeeService(await _api.SignedIn("ada@example.com"));

        var added = await employees.Add(new EmployeeDto { FirstName = "Eve", LastName = "Example", Email = "eve@example.com" });
        added.Data.LastName = "Changed";
        var updated = await employees.Update(added.Data);
        var found = await employees.Get(added.Data.PublicId);
        var all = await employees.GetAll(new GetAllEmployeesRequest());

        Assert.True(added.Succeeded && updated.Succeeded, updated.Error?.Message);
        // CheckEmployeeId is the id later used for paystubs accounts and onboarding details.
        Assert.StartsWith("emp_", added.Data.CheckEmployeeId);
        Assert.Equal("Changed", found.Data.LastName);
        // Equal requires the list to hold only this employee, in order.
        Assert.Equal([added.Data.PublicId], all.Data.Select(e => e.PublicId));
    }

    [Fact]
    public async Task Workers_are_answered_with_their_provider_details_and_onboard_status()
    {
        var http = await _api.SignedIn("ada@example.com");
        var employees = new EmployeeService(http);
        var employee = (await employees.Add(new EmployeeDto { FirstName = "Eve", LastName = "Example", Email = "eve@example.com", PaymentMethod = CheckPaymentMethod.DirectDeposit })).Data;
        var contractor = (await new ContractorService(http).Add(new ContractorDto
        {
            Type = CheckContractorType.Business, BusinessName = "Babbage & Co", Email = "co@example.com", PaymentMethod = CheckPaymentMethod.Manual,
        })).Data;

        var before = Assert.Single((await employees.GetAll(new GetAllEmployeesRequest { IncludeCheckDetails = true })).Data).Details!;
        var link = await new OnboardService(http).GetEmployeeOnboardLink(employee.PublicId);
        // Posting to the onboard URL with the test's own client completes onboarding, which the
        // Completed assertion below expects.
        await http.PostAsync(link.Data!.Url, null);
        var after = (await employees.Get(employee.PublicId)).Data.Details!;
        var business = Assert.Single((await new ContractorService(http).GetAll(new GetAllContractorsRequest())).Data).Details!;

        Assert.Equal((employee.CheckEmployeeId, "Eve"), (before.Id, before.FirstName));
        Assert.Equal(CheckOnboardStatus.Blocking, before.Onboard!.Status);
        Assert.Equal(CheckOnboardStatus.Blocking, employee.Details!.Onboard!.Status);
        // Assert.Equal compares the steps in order, so a reordering fails too.
        Assert.Equal(["ssn", "withholdings", "payment_method"], before.Onboard.RemainingSteps);
        Assert.Equal(CheckOnboardStatus.Completed, after.Onboard!.Status);
        Assert.Equal("Babbage & Co", business.BusinessName);
        Assert.Equal(CheckOnboardStatus.NeedsAttention, business.Onboard!.Status);
        // For a business contractor paid manually, only the ein step is expected to remain.
        Assert.Equal(["ein"], business.Onboard.RemainingSteps);
    }

    [Fact]
    public async Task A_worker_without_a_paystubs_account_is_mailed_a_registration_link()
    {
        var http = await _api.SignedIn("ada@example.com");
        var employee = (await new EmployeeService(http).Add(new EmployeeDto { FirstName = "Eve", LastName = "Example", Email = "eve@example.com" })).Data;
        var accounts = new PaystubsAccountService(http);

        var before = await accounts.CheckPaystubsAccount(new CheckPaystubsAccountRequest(employee.CheckEmployeeId!));
        var sent = await accounts.EmployeeRegistrationLink(new PaystubsAccountEmployeeRegistrationLinkRequest(employee.BusinessPId, employee.PublicId));
        // The worker signs up on the paystubs portal, which the stand-in is told of as a record.
        await http.PostAsJsonAsync($"/stand-in/records/PaystubsUser?businessPId={employee.BusinessPId}", new { checkId = employee.CheckEmployeeId });
        var after = await accounts.CheckPaystubsAccount(new CheckPaystubsAccountRequest(employee.CheckEmployeeId!));
        var found = await new PaystubsUserService(http).CheckForUser(employee.CheckEmployeeId!);

        Assert.True(before.Succeeded && sent.Succeeded, sent.Error?.Message);
        Assert.False(before.Data.PaystubsAccountExists);
        // Single requires exactly one mail to Eve, whose link must carry her provider id.
        Assert.Contains(employee.CheckEmployeeId!, Assert.Single(_api.Services.GetRequiredService<Outbox>().For("eve@example.com")).Link);
        // Both services must see the record posted above.
        Assert.True(after.Data.PaystubsAccountExists && found.Data);
    }
}
