using PRIVETEC.Shared.Client.Payroll.Employee;
using PRIVETEC.Shared.Client.Payroll.Payroll;
using PRIVETEC.Shared.Client.Payroll.PayrollReport;
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.Wage;
using PRIVETEC.Shared.Requests.Payroll;
using PRIVETEC.Tests.Api;
using Xunit;

namespace PRIVETEC.Tests.Payroll;

/// <summary>
/// A payroll run as the /payroll pages make it, through 006's services against the API stand-in:
/// started, given an employee and hours, previewed, approved, and then reported.
/// </summary>
public class PayrollRunTests : IDisposable
{
    private readonly PortalApiFactory _api = new();

    public void Dispose() => _api.Dispose();

    [Fact]
    public async Task Hours_entered_on_a_payroll_are_previewed_approved_and_reported()
    {
        var http = await _api.SignedIn("ada@example.com");
        var payrolls = new PayrollService(http);
        var employee = (await new EmployeeService(http).Add(new EmployeeDto
        {
            FirstName = "Grace", LastName = "Hopper", Email = "grace@example.com",
            WageDetails = new() { PayRate = 25, WagePeriod = WagePeriod.Hourly },
            Workplaces = [new WorkplaceDto { PublicId = Guid.NewGuid(), Name = "Main Office" }],
        })).Data;
        await new PRIVETEC.BusinessPortal.Shared.Payroll.Deduction.EmployeeDeductionService(http).Add(new CheckDeduction
        {
            Employee = employee.CheckEmployeeId, Description = "Uniform", SerializedType = CheckDeductionType.Miscellaneous,
            Miscellaneous = new CheckMiscellaneous { Amount = 20 },
        });
        var payroll = (await payrolls.Add(new AddPayrollRequest
        {
            PeriodStart = new DateOnly(2030, 1, 1), PeriodEnd = new DateOnly(2030, 1, 14), Payday = new DateOnly(2030, 1, 18),
            Deadline = new DateTimeOffset(2030, 1, 16, 0, 0, 0, TimeSpan.Zero), Type = CheckPayrollType.Regular, Frequency = CheckPayFrequency.Biweekly,
        })).Data;

        var item = (await new EmployeeItemService(http).Add(new AddEmployeeItemRequest(payroll.Payroll.PublicId, employee.PublicId!.Value))).Data;
        var payment = (await new EmployeePaymentService(http).Add(new AddEmployeePaymentRequest(item.PublicId))).Data;
        payment.RegularHours = 10;
        item.Payments = [payment];
        await new EmployeeItemService(http).Update(new UpdateEmployeeItemsRequest([item]));
        var preview = await payrolls.Preview(payroll.CheckPayroll.Id);
        var approved = await payrolls.Approve(payroll.CheckPayroll.Id);
        var reported = await new PayrollReportService(http).Payrolls(new GetAllPayrollRequest());

        Assert.True(preview.Succeeded, preview.Error?.Message);
        Assert.Equal(25, payment.PayRate);
        Assert.Equal(250, preview.Data.CheckPayroll.Totals.EmployeeGross);
        Assert.Equal(230, preview.Data.CheckPayroll.Totals.EmployeeNet);
        Assert.Equal(CheckPayrollStatus.Pending, approved.Data.Status);
        Assert.Equal(230, Assert.Single(Assert.Single(reported.Data).Items).NetPay);
    }

    [Fact]
    public async Task An_off_cycle_payroll_sent_without_a_deadline_is_approved_and_paid_on_its_payday_today()
    {
        var http = await _api.SignedIn("ada@example.com");
        var payrolls = new PayrollService(http);
        var today = DateOnly.FromDateTime(DateTime.UtcNow);
        var payroll = (await payrolls.Add(new AddPayrollRequest
        {
            PeriodStart = today.AddDays(-13), PeriodEnd = today, Payday = today, Type = CheckPayrollType.OffCycle, Frequency = CheckPayFrequency.Biweekly,
        })).Data;

        var approved = await payrolls.Approve(payroll.CheckPayroll.Id);
        var reported = await new PayrollReportService(http).Payrolls(new GetAllPayrollRequest());

        Assert.True(approved.Succeeded, approved.Error?.Message);
        Assert.Equal(today, DateOnly.FromDateTime(payroll.CheckPayroll.ApprovalDeadline!.Value));
        Assert.Equal(CheckPayrollStatus.Paid, Assert.Single(reported.Data).Status);
    }
}
