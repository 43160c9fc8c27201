using PRIVETEC.Shared.Client.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Requests.Payroll.Employee;
using Xunit;

namespace PRIVETEC.Tests.Api;

/// <summary>
/// The payroll workers' records through 006's EmployeeService against the API stand-in.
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
        Assert.StartsWith("emp_", added.Data.CheckEmployeeId);
        Assert.Equal("Changed", found.Data.LastName);
        Assert.Equal([added.Data.PublicId], all.Data.Select(e => e.PublicId));
    }
}
