using PRIVETEC.Shared.Client.Payroll.Employee;
using PRIVETEC.Shared.Client.Payroll.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.Wage;
using PRIVETEC.Shared.RazorLib.Payroll;
using PRIVETEC.Tests.Api;
using PRIVETEC.Tests.BusinessPortalClient;
using Bunit;
using Xunit;

namespace PRIVETEC.Tests.Payroll;

/// <summary>
/// The payroll preview's Approve drawer, over the payroll the API stand-in previews: a worker paid by
/// paper check counts in the total liabilities but not in the cash withdrawn, and the drawer tells the
/// difference as the amount the company pays by hand.
/// </summary>
public class ApprovePayrollTotalsTests : IDisposable
{
    private readonly PortalApiFactory _api = new();

    public void Dispose() => _api.Dispose();

    [Fact]
    public async Task A_paper_check_is_a_liability_the_company_pays_by_hand()
    {
        var http = await _api.SignedIn("approve@example.com");
        var employee = (await new EmployeeService(http).Add(new EmployeeDto
        {
            FirstName = "Grace", LastName = "Hopper", Email = "grace@example.com", PaymentMethod = CheckPaymentMethod.Manual,
            WageDetails = new() { PayRate = 25, WagePeriod = WagePeriod.Hourly },
            Workplaces = [new WorkplaceDto { PublicId = Guid.NewGuid(), Name = "Main Office" }],
        })).Data;
        var payroll = (await new PayrollService(http).Add(new AddPayrollRequest
        {
            PeriodStart = new DateOnly(2030, 1, 1), PeriodEnd = new DateOnly(2030, 1, 14), Payday = new DateOnly(2030, 1, 18),
            Deadline = new DateTimeOffset(2030, 1, 16, 0, 0, 0, TimeSpan.Zero), Type = CheckPayrollType.Regular, Frequency = CheckPayFrequency.Biweekly,
        })).Data;
        var item = (await new EmployeeItemService(http).Add(new AddEmployeeItemRequest(payroll.Payroll.PublicId, employee.PublicId!.Value))).Data;
        item.Payments[0].RegularHours = 10;
        await new EmployeeItemService(http).Update(new UpdateEmployeeItemsRequest([item]));
        await using var screens = new ClientScreens(http, AuthRole.ApprovePayroll);

        var preview = screens.Render<PreviewPayrollDisplay<AuthRole>>(p => p
            .Add(x => x.CheckPayrollId, payroll.CheckPayroll.Id)
            .Add(x => x.ApprovePayrollRole, AuthRole.ApprovePayroll));
        preview.WaitForAssertion(() => Assert.Contains("Employee Payments", preview.Markup));
        // The toolbar's button; the closed drawer holds one of the same name after it.
        preview.FindAll("button").First(b => b.TextContent.Contains("Approve Payroll")).Click();

        // The drawer's two amounts (h4), once it holds the payroll.
        preview.WaitForAssertion(() => Assert.Equal(["$250.00", "$0.00"], preview.FindAll("h4.fw-bold").Select(h => h.TextContent.Trim())));
        Assert.Contains("$250.00</u>", preview.Markup.Replace("\n", ""));
    }
}
