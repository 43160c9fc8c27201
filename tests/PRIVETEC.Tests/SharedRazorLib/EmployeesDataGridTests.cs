using Bunit;
using Fluxor;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase.Actions;
using PRIVETEC.Shared.Client.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.RazorLib.Employee.Components;
using PRIVETEC.Shared.RazorLib.Employee.DataGrids;
using PRIVETEC.Shared.RazorLib.Employee.Forms;
using PRIVETEC.Tests.Api;
using Xunit;

namespace PRIVETEC.Tests.SharedRazorLib;

/// <summary>
/// The employees list of /payroll/employees: the grid loads the business's employees through the
/// store's query against the API stand-in, and its search box narrows them by name, e-mail or the
/// start of the id; an employee edited from the grid keeps the time-clock code.
/// </summary>
public class EmployeesDataGridTests : IDisposable
{
    private readonly PortalApiFactory _api = new();

    public void Dispose() => _api.Dispose();

    [Fact]
    public async Task Lists_the_employees_and_the_search_matches_name_email_or_the_start_of_the_id()
    {
        var http = await _api.SignedIn("ada@example.com");
        var employees = new EmployeeService(http);
        var eve = (await employees.Add(new EmployeeDto { FirstName = "Eve", LastName = "Example", Email = "eve@example.com" })).Data;
        var bob = (await employees.Add(new EmployeeDto { FirstName = "Bob", LastName = "Builder", Email = "bob@site.org" })).Data;

        await using var ctx = PayrollScreens.Context(http);

        var grid = ctx.Render<EmployeesDataGrid>();
        grid.WaitForAssertion(() =>
        {
            Assert.Contains("Eve Example", grid.Markup);
            Assert.Contains("Bob Builder", grid.Markup);
        });

        void Search(string text) => grid.Find("input").Input(text);

        Search("SITE.ORG");
        grid.WaitForAssertion(() => Assert.DoesNotContain("Eve Example", grid.Markup));
        Assert.Contains("Bob Builder", grid.Markup);

        Search(eve.PublicId.ToString()![..8]);
        grid.WaitForAssertion(() => Assert.DoesNotContain("Bob Builder", grid.Markup));
        Assert.Contains("Eve Example", grid.Markup);

        // Only the start of the id is matched, not a piece from its middle.
        Search(bob.PublicId.ToString()![9..18]);
        grid.WaitForAssertion(() => Assert.DoesNotContain("Bob Builder", grid.Markup));
    }

    [Fact]
    public async Task Editing_an_employee_keeps_the_time_clock_code()
    {
        var http = await _api.SignedIn("ada@example.com");
        var employees = new EmployeeService(http);
        var eve = (await employees.Add(new EmployeeDto { FirstName = "Eve", LastName = "Example", Email = "eve@example.com" })).Data;
        var code = (await employees.RegenerateCode(new(), eve.BusinessPId, eve.PublicId)).Data;

        await using var ctx = PayrollScreens.Context(http);
        var grid = ctx.Render<EmployeesDataGrid>();
        grid.WaitForAssertion(() => Assert.Contains(code, grid.Markup));

        // Quick View, then Edit Mode, then the form's Update Employee.
        grid.Find("tbody tr.mud-table-row button.mud-fab").Click();
        grid.WaitForAssertion(() => Assert.Contains(eve.PublicId.ToString()!, grid.Markup));
        grid.Find(".mud-switch input").Change(true);
        var form = grid.WaitForComponent<EmployeeForm>();
        await grid.InvokeAsync(form.Instance.OnSubmitAsync);

        Assert.Equal(code, (await employees.Get(eve.PublicId)).Data.Code);
    }

    [Fact]
    public async Task A_failed_active_toggle_keeps_the_selected_employee()
    {
        await using var ctx = PayrollScreens.Context(await _api.SignedIn("ada@example.com"));
        var dialogs = ctx.Render<MudDialogProvider>();
        // Never stored, so the stand-in answers the update with Not Found and no employee.
        var eve = new EmployeeDto { PublicId = Guid.NewGuid(), FirstName = "Eve", Active = true };
        ctx.Services.GetRequiredService<IDispatcher>().Dispatch(new SelectEmployeeAction(eve));

        ctx.Render<EmployeeActiveChip>(p => p.Add(c => c.Employee, eve)).Find(".mud-chip").Click();
        await dialogs.WaitForElement("button:contains('Set to Inactive')").ClickAsync(new());

        dialogs.WaitForAssertion(() => Assert.Empty(dialogs.FindAll(".mud-dialog")));
        Assert.Same(eve, ctx.Services.GetRequiredService<IState<EmployeeState>>().Value.SelectedEmployee);
    }
}
