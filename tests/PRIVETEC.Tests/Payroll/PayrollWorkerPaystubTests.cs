using Bunit;
using Fluxor;
using Microsoft.Extensions.DependencyInjection;
using PRIVETEC.BusinessPortal.Shared.Payroll.Company;
using PRIVETEC.Shared.Client.Payroll.Employee;
using PRIVETEC.Shared.Company;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Client.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase.Actions;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.Wage;
using PRIVETEC.Shared.RazorLib.Employee;
using PRIVETEC.Shared.RazorLib.Employee.Components;
using PRIVETEC.Shared.RazorLib.Employee.DataGrids;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.Requests.Payroll;
using PRIVETEC.Tests.Api;
using PRIVETEC.Tests.SharedRazorLib;
using Xunit;

namespace PRIVETEC.Tests.Payroll;

/// <summary>
/// The Paystubs tab of /payroll/employees/{id}: once a payroll with the employee is approved, the
/// selected employee's paystubs grid loads it through the store's query and shows its pay; the paystub
/// (its drawer) names the payroll company, and each of its lines carries its year to date; the page's Reimbursements card
/// totals the paystubs' reimbursements. An employee outside the selected business shows as not found, not as
/// the employee selected before.
/// </summary>
public class PayrollWorkerPaystubTests : IDisposable
{
    private readonly PortalApiFactory _api = new();

    public void Dispose() => _api.Dispose();

    [Fact]
    public async Task An_approved_payroll_shows_as_a_paystub_of_the_employee()
    {
        var (http, employee) = await HourlyEmployee();
        await Approve(http, employee, new DateOnly(2030, 3, 18), 8);

        await using var ctx = PayrollScreens.Context(http);
        ctx.Services.GetRequiredService<IDispatcher>().Dispatch(new SelectEmployeeAction(employee));
        var grid = ctx.Render<EmployeePaystubsDataGrid>(p => p.Add(g => g.Employee, employee));

        grid.WaitForAssertion(() => Assert.Contains("Mar 18, 2030", grid.Markup));
        Assert.Contains(240m.ToString("C"), grid.Markup);
        Assert.Equal("Difference Engines Inc", Assert.Single((await new EmployeeService(http).Paystubs(employee.PublicId)).Data).Company.LegalName);
    }

    [Fact]
    public async Task A_paystub_line_reads_its_year_to_date()
    {
        var (http, employee) = await HourlyEmployee();
        await Approve(http, employee, new DateOnly(2030, 3, 18), 8);
        await Approve(http, employee, new DateOnly(2030, 4, 1), 4, overtimeHours: 2);

        var second = (await new EmployeeService(http).Paystubs(employee.PublicId)).Data[0];

        // Regular: $240 then $120; overtime (2 h at 1.5 x $30) only on the second.
        Assert.Equal<(decimal?, decimal?)>([(120m, 360m), (90m, 90m)], second.Earnings.Select(e => (e.Amount, e.AmountYTD)));
    }

    [Fact]
    public async Task The_reimbursements_card_shows_the_reimbursements_not_the_net_pay()
    {
        await using var ctx = PayrollScreens.Context(await _api.SignedIn("ada@example.com"));
        var employee = new EmployeeDto { Paystubs = [new() { Summary = new() { Reimbursements = 35.75m, NetPay = 1179m } }] };

        var cards = ctx.Render<EmployeeDataCards>(p => p.Add(c => c.Employee, employee));

        var card = cards.FindAll(".mud-paper.pa-6").Single(c => c.Children[0].TextContent == "Reimbursements");
        Assert.Equal(35.75m.ToString("C"), card.Children[1].TextContent);
    }

    [Fact]
    public async Task An_employee_outside_the_selected_business_shows_as_not_found()
    {
        var (http, grace) = await HourlyEmployee();
        var alan = (await new EmployeeService(http).Add(new EmployeeDto { FirstName = "Alan", LastName = "Turing", Email = "alan@example.com" })).Data;
        await using var ctx = PayrollScreens.Context(http); // no business is selected, so neither employee is in it
        ctx.Services.GetRequiredService<IDispatcher>().Dispatch(new SelectEmployeeAction(grace));

        var page = ctx.Render<EmployeeDisplay>(p => p.Add(d => d.EmployeePId, alan.PublicId));

        page.WaitForAssertion(() => Assert.Single(page.FindComponents<ObjectNotFound>()));
        Assert.DoesNotContain("Grace", page.Markup);
    }

    /// <summary>Signs in, adds the payroll company and an hourly employee at $30 an hour.</summary>
    private async Task<(HttpClient Http, EmployeeDto Employee)> HourlyEmployee()
    {
        var http = await _api.SignedIn("ada@example.com");
        await new CompanyService(http).Add(new CreateCompanyRequest(null, new CheckCompany { LegalName = "Difference Engines Inc" }));
        return (http, (await new EmployeeService(http).Add(new EmployeeDto
        {
            FirstName = "Grace", LastName = "Hopper", Email = "grace@example.com",
            WageDetails = new() { PayRate = 30, WagePeriod = WagePeriod.Hourly },
            Workplaces = [new WorkplaceDto { PublicId = Guid.NewGuid(), Name = "Main Office" }],
        })).Data);
    }

    /// <summary>Approves a biweekly payroll of the payday that pays the employee these hours.</summary>
    private static async Task Approve(HttpClient http, EmployeeDto employee, DateOnly payday, decimal regularHours, decimal? overtimeHours = null)
    {
        var payrolls = new PayrollService(http);
        var payroll = (await payrolls.Add(new AddPayrollRequest
        {
            PeriodStart = payday.AddDays(-17), PeriodEnd = payday.AddDays(-4), Payday = payday,
            Deadline = new DateTimeOffset(payday.AddDays(-2), TimeOnly.MinValue, TimeSpan.Zero), Type = CheckPayrollType.Regular, Frequency = CheckPayFrequency.Biweekly,
        })).Data;
        var item = (await new EmployeeItemService(http).Add(new AddEmployeeItemRequest(payroll.Payroll.PublicId, employee.PublicId!.Value))).Data;
        item.Payments[0].RegularHours = regularHours;
        item.Payments[0].OvertimeHours = overtimeHours;
        await new EmployeeItemService(http).Update(new UpdateEmployeeItemsRequest([item]));
        await payrolls.Approve(payroll.CheckPayroll.Id);
    }
}
