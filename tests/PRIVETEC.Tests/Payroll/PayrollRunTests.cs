/*
 * Exercises payroll runs against the in-process API: each test signs in a new account, creates
 * employees, deductions, payrolls and timecards through the client services, and then either
 * checks the data the services return or renders a page and asserts on its markup or store state.
 * The service tests follow the order the pages use: add the payroll, add employee items and
 * payments, update the items, then preview, approve and report. The screen tests build
 * ClientScreens over the same signed-in client, and wait with WaitForAssertion because the pages
 * load asynchronously. Two tests render components directly in PayrollScreens.Context with no
 * sign-in, passing the data in as parameters. RegularPayroll builds the fixed biweekly payroll
 * that two tests share.
 */
using Bunit;
using Fluxor;
using PRIVETEC.BusinessPortal.Shared.Payroll.Company;
using PRIVETEC.BusinessPortal.Shared.Payroll.Workplace;
using PRIVETEC.BusinessPortal.Shared.Timekeeping;
using PRIVETEC.BusinessPortal.Shared.Timekeeping.Employee;
using PRIVETEC.Shared.Client.Payroll.Employee;
using PRIVETEC.Shared.Client.Payroll.Payroll;
using PRIVETEC.Shared.Client.Payroll.PayrollReport;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimesheetCase;
using PRIVETEC.Shared.Company;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.Payroll.Earnings;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.Wage;
using PRIVETEC.Shared.RazorLib.Payroll;
using PRIVETEC.Shared.RazorLib.Payroll.Components.PayrollItem;
using PRIVETEC.Shared.RazorLib.PayrollReport.Components;
using PRIVETEC.Shared.RazorLib.PayrollReport.Reports;
using PRIVETEC.Shared.Requests.Payroll;
using PRIVETEC.Tests.Api;
using PRIVETEC.Tests.BusinessPortalClient;
using PRIVETEC.Tests.SharedRazorLib;
using Xunit;

namespace PRIVETEC.Tests.Payroll;

/// <summary>
/// A payroll run as the /payroll pages make it, through 006's services against the API stand-in:
/// started, given an employee and hours, previewed, approved, and then reported; then the pages and
/// parts that show a run: the manage and review pages for an unknown payroll, timesheets loaded
/// without adjusting the period start, a payroll item's earnings, the payroll reports' overlay
/// during a download and the report's deductions and benefits cell.
/// </summary>
public class PayrollRunTests : IDisposable
{
    /// <summary>
    /// A new factory for each test, since xUnit creates the class once per test; Dispose releases
    /// it afterwards.
    /// </summary>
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
        // The deduction is attached by the employee's CheckEmployeeId before the payroll exists,
        // and it is what lowers net pay by 20 below.
        await new PRIVETEC.BusinessPortal.Shared.Payroll.Deduction.EmployeeDeductionService(http).Add(new CheckDeduction
        {
            Employee = employee.CheckEmployeeId, Description = "Uniform", SerializedType = CheckDeductionType.Miscellaneous,
            Miscellaneous = new CheckMiscellaneous { Amount = 20 },
        });
        var payroll = await RegularPayroll(payrolls);

        // An item ties the employee to the payroll; a payment is then added to that item and given
        // the hours.
        var item = (await new EmployeeItemService(http).Add(new AddEmployeeItemRequest(payroll.Payroll.PublicId, employee.PublicId!.Value))).Data;
        var payment = (await new EmployeePaymentService(http).Add(new AddEmployeePaymentRequest(item.PublicId))).Data;
        payment.RegularHours = 10;
        // The item's payments are replaced with the edited payment, so the Update call sends the
        // 10 hours.
        item.Payments = [payment];
        await new EmployeeItemService(http).Update(new UpdateEmployeeItemsRequest([item]));
        // Preview comes before approval, and the totals are checked on the previewed payroll.
        var preview = await payrolls.Preview(payroll.CheckPayroll.Id);
        var approved = await payrolls.Approve(payroll.CheckPayroll.Id);
        var reported = await new PayrollReportService(http).Payrolls(new GetAllPayrollRequest());

        Assert.True(preview.Succeeded, preview.Error?.Message);
        // The payment's rate is taken from the employee's hourly wage of 25 when the payment is
        // added, not set by the test.
        Assert.Equal(25, payment.PayRate);
        // Gross is 10 hours at 25, which is 250; net is 250 less the 20 uniform deduction, which
        // is 230.
        Assert.Equal(250, preview.Data.CheckPayroll.Totals.EmployeeGross);
        Assert.Equal(230, preview.Data.CheckPayroll.Totals.EmployeeNet);
        Assert.Equal(CheckPayrollStatus.Pending, approved.Data.Status);
        // Exactly one reported payroll holding exactly one item, whose net pay matches the
        // preview.
        Assert.Equal(230, Assert.Single(Assert.Single(reported.Data).Items).NetPay);
    }

    [Fact]
    public async Task An_off_cycle_payroll_sent_without_a_deadline_is_approved_and_paid_on_its_payday_today()
    {
        var http = await _api.SignedIn("ada@example.com");
        var payrolls = new PayrollService(http);
        // Today as a UTC date, so the payday and the expected deadline agree whatever the host's
        // time zone.
        var today = DateOnly.FromDateTime(DateTime.UtcNow);
        var payroll = (await payrolls.Add(new AddPayrollRequest
        {
            PeriodStart = today.AddDays(-13), PeriodEnd = today, Payday = today, Type = CheckPayrollType.OffCycle, Frequency = CheckPayFrequency.Biweekly,
        })).Data;

        var approved = await payrolls.Approve(payroll.CheckPayroll.Id);
        var reported = await new PayrollReportService(http).Payrolls(new GetAllPayrollRequest());

        Assert.True(approved.Succeeded, approved.Error?.Message);
        // No Deadline was sent; the approval deadline returned when the payroll was added falls on
        // today, its payday.
        Assert.Equal(today, DateOnly.FromDateTime(payroll.CheckPayroll.ApprovalDeadline!.Value));
        Assert.Equal(CheckPayrollStatus.Paid, Assert.Single(reported.Data).Status);
    }

    [Fact]
    public async Task The_manage_page_of_a_payroll_that_is_not_found_shows_not_found()
    {
        var http = await _api.SignedIn("ada@example.com");
        await using var screens = new ClientScreens(http);

        // pay_unknown was never created, so the page's lookup fails.
        var page = screens.Render<ManagePayrollDisplay>(p => p.Add(x => x.CheckPayrollId, "pay_unknown"));

        page.WaitForAssertion(() => Assert.Contains("Payroll Not Found", page.Markup));
    }

    [Fact]
    public async Task The_review_page_moved_to_a_payroll_that_is_not_found_no_longer_shows_the_earlier_one()
    {
        var http = await _api.SignedIn("ada@example.com");
        // A company is created first; no business id is passed.
        await new CompanyService(http).Add(new CreateCompanyRequest(null, new CheckCompany { LegalName = "Analytical Engines LLC" }));
        var payrolls = new PayrollService(http);
        var payroll = await RegularPayroll(payrolls);
        // The payroll is previewed so the review page has a report and shows Download Report
        // before the switch.
        await payrolls.Preview(payroll.CheckPayroll.Id);
        await using var screens = new ClientScreens(http);
        var page = screens.Render<ReviewPayrollDisplay>(p => p.Add(x => x.CheckPayrollId, payroll.CheckPayroll.Id));
        page.WaitForAssertion(() => Assert.Contains("Download Report", page.Markup));

        // The same component is re-rendered with a new id, to prove the earlier payroll's content
        // is cleared, not only that the new one is missing.
        page.Render(p => p.Add(x => x.CheckPayrollId, "pay_unknown"));

        page.WaitForAssertion(() => Assert.Contains("Payroll Not Found", page.Markup));
        Assert.DoesNotContain("Download Report", page.Markup);
    }

    [Fact]
    public async Task Timesheets_loaded_with_the_adjust_period_start_option_unticked_keep_the_period_start()
    {
        var http = await _api.SignedIn("ada@example.com");
        // UTC timekeeping settings, so the timecard's UTC clock times fall on the day they name.
        var settings = (await new TimekeepingSettingsService(http).Add(new TimekeepingSettingsDto { DefaultTimeZoneId = "UTC" })).Data!;
        var workplace = (await new WorkplaceService(http).Add(new WorkplaceDto(settings) { Name = "Shop" })).Data!;
        var employee = (await new EmployeeService(http).Add(new EmployeeDto { FirstName = "Eve", LastName = "Example", Workplaces = [workplace] })).Data!;
        // One approved eight-hour timecard inside the semimonthly period gives the single
        // timesheet expected below.
        await new EmployeeTimecardService(http).Add(new EmployeeTimecardDto(TimecardStatus.Approved)
        {
            EmployeePId = employee.PublicId, WorkplacePId = workplace.PublicId,
            ClockIn = new DateTimeOffset(2030, 1, 2, 9, 0, 0, TimeSpan.Zero), ClockOut = new DateTimeOffset(2030, 1, 2, 17, 0, 0, TimeSpan.Zero),
        });
        var payroll = (await new PayrollService(http).Add(new AddPayrollRequest
        {
            PeriodStart = new DateOnly(2030, 1, 1), PeriodEnd = new DateOnly(2030, 1, 15), Payday = new DateOnly(2030, 1, 18),
            Deadline = new DateTimeOffset(2030, 1, 16, 0, 0, 0, TimeSpan.Zero), Type = CheckPayrollType.Regular, Frequency = CheckPayFrequency.Semimonthly,
        })).Data;
        await using var screens = new ClientScreens(http);
        var page = screens.Render<ManagePayrollDisplay>(p => p.Add(x => x.CheckPayrollId, payroll.CheckPayroll.Id));

        // Retries until the page has loaded and the success button exists, then clicks it to open
        // the drawer.
        page.WaitForAssertion(() => page.Find("button.mud-fab.mud-fab-success").Click());
        // Unticks the drawer's checkbox for adjusting the period start.
        page.Find(".mud-drawer input[type=checkbox]").Change(false);
        page.FindAll(".mud-drawer button").Single(b => b.TextContent.Contains("Load Timesheets")).Click();

        // Exactly one timesheet must load, and with the box unticked it has no adjusted period
        // start.
        page.WaitForAssertion(() => Assert.Null(Assert.Single(screens.Service<IState<EmployeeTimesheetState>>().Value.EmployeeTimesheets!).AdjustedPeriodStart));
    }

    [Fact]
    public async Task A_salaried_earning_of_zero_hours_is_listed_on_the_payroll_item_without_a_rate()
    {
        // Only the API client is registered here; the component gets its data through parameters.
        await using var ctx = PayrollScreens.Context(_api.Api());
        // A salaried earning of 2000 with zero hours; the description has to be listed even with
        // no hours to rate.
        var item = new CheckPayrollItem { Earnings = [new CheckEarning { Type = CheckEarningType.Salaried, Description = "Main Office - Salaried", Amount = 2000, Hours = 0 }] };

        // No earning codes are passed, so the listing cannot depend on matching a code.
        var earnings = ctx.Render<Earnings>(p => p.Add(x => x.PayrollItem, item).Add(x => x.EarningCodes, []));

        Assert.Contains("Main Office - Salaried", earnings.Markup);
    }

    [Theory]
    [InlineData(typeof(PayrollSummaryDisplay))]
    [InlineData(typeof(PayrollDetailsDisplay))]
    [InlineData(typeof(EarningsDetailsDisplay))]
    public async Task A_payroll_report_shows_its_overlay_while_the_grids_download_report_runs(Type report)
    {
        var http = await _api.SignedIn("ada@example.com");
        var payrolls = new PayrollService(http);
        var today = DateOnly.FromDateTime(DateTime.UtcNow);
        var payroll = (await payrolls.Add(new AddPayrollRequest
        {
            PeriodStart = today.AddDays(-13), PeriodEnd = today, Payday = today, Type = CheckPayrollType.Regular, Frequency = CheckPayFrequency.Biweekly,
        })).Data;
        // Approved so the reports have a payroll to show and export.
        await payrolls.Approve(payroll.CheckPayroll.Id);
        await using var screens = new ClientScreens(http);
        // The matcher accepts any arguments, and the call stays pending until SetVoidResult, which
        // holds the download open.
        var download = screens.Context.JSInterop.SetupVoid("Downloader.exportBytesBase64", _ => true);
        var page = screens.Context.Render(b => { b.OpenComponent(0, report); b.CloseComponent(); });

        page.WaitForAssertion(() => page.FindAll("button").Single(b => b.TextContent.Contains("Download Report")).Click());

        // While the export is pending the report shows an overlay.
        page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll(".mud-overlay")));
        download.SetVoidResult();
        // Completing the JS call ends the download, and the overlay goes away.
        page.WaitForAssertion(() => Assert.Empty(page.FindAll(".mud-overlay")));
    }

    [Fact]
    public async Task The_report_totals_benefits_under_the_company_and_the_deductions_with_benefits_under_the_employee()
    {
        await using var ctx = PayrollScreens.Context(_api.Api());

        // Employee total is the 20.00 deduction plus the 5.00 employee share of the benefit,
        // giving 25.00; the company total is the 15.00 company share alone.
        var cell = ctx.Render<PayrollContentDeductionsCell>(p => p
            .Add(x => x.Deductions, [new CheckPayrollItemDeduction { Description = "Uniform", Amount = 20.00m }])
            .Add(x => x.Benefits, [new CheckPayrollItemBenefit { Type = CheckBenefitType.Dental_125, CompanyContribution = 15.00m, EmployeeContribution = 5.00m }]));

        // The ER total, then the EE total.
        Assert.Equal(["15.00", "25.00"], cell.FindAll(".pt-2 .fw-bold").Select(t => t.TextContent.Trim()));
    }

    /// <summary>A biweekly regular payroll for the first half of January 2030, paid on the 18th.</summary>
    private static async Task<AddPayrollResponse> RegularPayroll(PayrollService payrolls) => (await payrolls.Add(new AddPayrollRequest
    {
        PeriodStart = new DateOnly(2030, 1, 1), PeriodEnd = new DateOnly(2030, 1, 14), Payday = new DateOnly(2030, 1, 18),
        Deadline = new DateTimeOffset(2030, 1, 16, 0, 0, 0, TimeSpan.Zero), Type = CheckPayrollType.Regular, Frequency = CheckPayFrequency.Biweekly,
    })).Data;
}
