/*
 * Renders the payroll benefit screens with bUnit and checks both the rendered rows and what the
 * API stores. Each test signs in through a PortalApiFactory and seeds employees and benefits
 * through the real client services. It then builds a render context with PayrollScreens.Context on
 * that same HttpClient, so the components read what the test wrote.
 */
using Bunit;
using PRIVETEC.BusinessPortal.Shared.Payroll.Benefit;
using PRIVETEC.Shared.Client.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.RazorLib.Benefit;
using PRIVETEC.Shared.RazorLib.Benefit.Drawers;
using PRIVETEC.Shared.RazorLib.Benefit.Forms;
using PRIVETEC.Shared.RazorLib.Employee.DataGrids;
using PRIVETEC.Tests.Api;
using Xunit;

namespace PRIVETEC.Tests.SharedRazorLib;

/// <summary>
/// /payroll/benefits: the assigned benefits tab pairs each benefit with its employee by the
/// employee's Check id, and keeps a benefit whose employee is not in the list; the cards count the
/// assigned benefits on first load. A benefit added in the drawer opened for an employee is that employee's.
/// </summary>
public class BenefitsDisplayTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance of the class for each test, so every test gets its own factory
    /// and its own data; Dispose releases it afterwards.
    /// </summary>
    private readonly PortalApiFactory _api = new();

    public void Dispose() => _api.Dispose();

    [Fact]
    public async Task Assigned_benefits_show_their_employee_and_one_without_a_known_employee_still_shows()
    {
        var http = await _api.SignedIn("ada@example.com");
        var eve = (await new EmployeeService(http).Add(new EmployeeDto { FirstName = "Eve", LastName = "Example", Email = "eve@example.com" })).Data;
        var benefits = new EmployeeBenefitService(http);
        await benefits.Create(new CheckBenefit(eve.CheckEmployeeId) { Description = "Dental plan" });
        // No employee created here has the id "emp_gone", so this benefit has no matching employee
        // in the list.
        await benefits.Create(new CheckBenefit("emp_gone") { Description = "Vision plan" });

        await using var ctx = PayrollScreens.Context(http);
        var page = ctx.Render<BenefitsDisplay>();
        // WaitForAssertion retries until the tabs have rendered. Single throws if no tab, or more
        // than one, contains "Employee Benefits".
        page.WaitForAssertion(() => page.FindAll(".mud-tab").Single(t => t.TextContent.Contains("Employee Benefits")).Click());

        page.WaitForAssertion(() =>
        {
            var rows = page.FindAll("tbody tr").Select(r => r.TextContent).ToList();
            Assert.Contains(rows, r => r.Contains("Eve Example") && r.Contains("Dental plan"));
            // The Vision plan row must render even though it carries no employee name.
            Assert.Contains(rows, r => r.Contains("Vision plan") && !r.Contains("Eve Example"));
        });
    }

    [Fact]
    public async Task The_cards_count_the_assigned_benefits_on_first_load()
    {
        var http = await _api.SignedIn("ada@example.com");
        var eve = (await new EmployeeService(http).Add(new EmployeeDto { FirstName = "Eve", LastName = "Example", Email = "eve@example.com" })).Data;
        await new EmployeeBenefitService(http).Create(new CheckBenefit(eve.CheckEmployeeId) { Description = "Dental plan" });

        await using var ctx = PayrollScreens.Context(http);
        var page = ctx.Render<BenefitsDisplay>();

        // Finds the one paper whose first child's text equals the title and returns its second
        // child's text, which is the figure. Single fails on a missing title or a duplicated one.
        string Card(string title) => page.FindAll(".mud-paper.pa-6").Single(c => c.Children[0].TextContent == title).Children[1].TextContent;
        // The wait covers the first load. One benefit for one employee, Eve, makes both cards read
        // "1".
        page.WaitForAssertion(() => Assert.Equal("1", Card("Employee Benefits")));
        Assert.Equal("1", Card("Employees w/Benefits"));
    }

    [Fact]
    public async Task A_benefit_added_in_the_drawer_opened_for_an_employee_is_that_employees()
    {
        var http = await _api.SignedIn("ada@example.com");
        var eve = (await new EmployeeService(http).Add(new EmployeeDto { FirstName = "Eve", LastName = "Example", Email = "eve@example.com" })).Data;

        await using var ctx = PayrollScreens.Context(http);
        var grid = ctx.Render<EmployeeBenefitsDataGrid>(p => p.Add(x => x.Employee, eve));
        // Called on the renderer's dispatcher because opening the drawer changes component state.
        await grid.InvokeAsync(() => grid.FindComponent<AddEmployeeBenefitDrawer>().Instance.OpenDrawer(eve));
        var form = grid.WaitForComponent<EmployeeBenefitForm>();
        // Submits without filling in any field, so only the employee the drawer was opened for can
        // set the benefit's Employee.
        await grid.InvokeAsync(form.Instance.OnSubmitAsync);

        // GetAll(null) lists every stored benefit. Assert.Single fails unless exactly one exists.
        Assert.Equal(eve.CheckEmployeeId, Assert.Single((await new EmployeeBenefitService(http).GetAll(null)).Data).Employee);
    }
}
