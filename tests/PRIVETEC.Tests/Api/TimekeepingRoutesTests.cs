/*
 * Exercises the timekeeping routes through the client's services on a signed-in client. One test
 * adds a timecard and an unpaid break, then accepts the break through a change, and the returned
 * timecard's paid hours must drop by the break. The other sets up timekeeping settings, a
 * workplace, an employee, several timecards and a payroll in that order, because each step needs
 * the public ids of the one before it. It then asks for that payroll's timesheets and checks which
 * timecards were counted and how their hours were split.
 */
using PRIVETEC.BusinessPortal.Shared.Payroll.Payroll;
using PRIVETEC.BusinessPortal.Shared.Payroll.Workplace;
using PRIVETEC.BusinessPortal.Shared.Timekeeping;
using PRIVETEC.BusinessPortal.Shared.Timekeeping.Employee;
using PRIVETEC.Shared.Client.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.Requests.Garridex.Timekeeping;
using PRIVETEC.Shared.Payroll.Payroll;
using Xunit;

namespace PRIVETEC.Tests.Api;

/// <summary>
/// The timekeeping routes of the API stand-in through 003's services: a break accepted through a
/// change counts on its timecard, and a payroll's timesheets are worked out of the approved timecards.
/// </summary>
public class TimekeepingRoutesTests : IDisposable
{
    /// <summary>
    /// A new instance per test gives each test its own factory and an empty API.
    /// </summary>
    private readonly PortalApiFactory _api = new();

    public void Dispose() => _api.Dispose();

    /// <summary>
    /// Builds January instants on whole hours with a zero offset, so hour differences do not depend
    /// on the machine's time zone.
    /// </summary>
    private static DateTimeOffset At(int day, int hour) => new(2030, 1, day, hour, 0, 0, TimeSpan.Zero);

    [Fact]
    public async Task An_accepted_unpaid_break_comes_off_the_timecards_paid_hours()
    {
        var http = await _api.SignedIn("ada@example.com");
        // Clocked in from 9 to 17 gives 8 hours before any break.
        var timecard = (await new EmployeeTimecardService(http).Add(new EmployeeTimecardDto(TimecardStatus.Pending) { ClockIn = At(2, 9), ClockOut = At(2, 17) })).Data!;
        var breaks = new EmployeeTimecardBreakService(http);
        // The break call returns the updated timecard, which is kept so the change request below
        // has the stored break with its ids.
        timecard = (await breaks.Add(new EmployeeTimecardBreakDto(timecard.PublicId) { Type = TimecardBreakType.UnpaidMealBreak, BreakStart = At(2, 12), BreakEnd = At(2, 12).AddMinutes(30) })).Data!;

        // Accepting the 30-minute unpaid break takes it off the paid time: 8 − 0.5 = 7.5 hours.
        var changed = await breaks.AddChange(new AddEmployeeTimecardBreakChangeRequest(timecard, timecard.TimecardBreaks[0]) { NewAcceptedStatus = true, ModifiedReason = "Taken" });

        Assert.True(changed.Succeeded, changed.Error?.Message);
        Assert.Equal(7.5m, changed.Data!.PaidHours);
    }

    [Fact]
    public async Task A_payrolls_timesheets_split_the_approved_timecards_of_its_period_by_the_timekeeping_settings()
    {
        var http = await _api.SignedIn("ada@example.com");
        // Daily overtime starts after 6 hours, in UTC.
        var settings = (await new TimekeepingSettingsService(http).Add(new TimekeepingSettingsDto { DefaultTimeZoneId = "UTC", DailyOvertimeHoursStart = 6 })).Data!;
        var workplace = (await new WorkplaceService(http).Add(new WorkplaceDto(settings) { Name = "Shop" })).Data!;
        // The employee belongs to the workplace, so their timecards fall under these settings.
        var employee = (await new EmployeeService(http).Add(new EmployeeDto { FirstName = "Eve", LastName = "Example", Workplaces = [workplace] })).Data!;
        var timecards = new EmployeeTimecardService(http);
        // Each timecard runs 9 to 18, which is 9 hours. Day 2 is approved and inside the period,
        // day 3 is inside but only pending, and day 20 is approved but after the period's last
        // day, the 14th.
        foreach (var (status, day) in new[] { (TimecardStatus.Approved, 2), (TimecardStatus.Pending, 3), (TimecardStatus.Approved, 20) })
            await timecards.Add(new EmployeeTimecardDto(status) { EmployeePId = employee.PublicId, WorkplacePId = workplace.PublicId, ClockIn = At(day, 9), ClockOut = At(day, 18) });
        var payroll = (await new PayrollService(http).Add(new AddPayrollRequest
        {
            PeriodStart = new DateOnly(2030, 1, 1), PeriodEnd = new DateOnly(2030, 1, 14), Payday = new DateOnly(2030, 1, 18),
            Deadline = new DateTimeOffset(2030, 1, 16, 0, 0, 0, TimeSpan.Zero), Type = CheckPayrollType.Regular, Frequency = CheckPayFrequency.Biweekly,
        })).Data!.Payroll;

        var timesheets = await new EmployeeTimesheetService(http).GetAllTimesheets(payroll.PublicId);

        Assert.True(timesheets.Succeeded, timesheets.Error?.Message);
        var timesheet = Assert.Single(timesheets.Data!);
        Assert.Equal(employee.PublicId, timesheet.Employee.PublicId);
        // Only day 2 counts. Its 9 hours split into 6 regular and 3 overtime; counting day 3 or
        // day 20 would raise the totals.
        Assert.Equal((6m, 3m), (timesheet.EarningHours.RegularHours, timesheet.EarningHours.OvertimeHours));
    }
}
