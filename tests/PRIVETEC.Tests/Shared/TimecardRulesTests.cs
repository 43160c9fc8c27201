/*
 * Checks the hour arithmetic of timecards and timesheets. It covers paid hours, paid breaks and
 * validation on single timecards, then the regular and overtime split a weekly timesheet model
 * computes. One builder makes timecards with fresh ids and no workplace object, for the per-card
 * rules. The other makes approved timecards at a UTC workplace, which the Timesheet helper passes
 * to a model covering the week from Nine.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.Models.Payroll.Timekeeping;
using Xunit;

namespace PRIVETEC.Tests.Shared;

public class TimecardRulesTests
{
    /// <summary>
    /// Every clock time is an offset from this Monday 9:00 UTC instant, so each expected figure is
    /// plain hour arithmetic.
    /// </summary>
    private static readonly DateTimeOffset Nine = new(2030, 1, 14, 9, 0, 0, TimeSpan.Zero);

    private static EmployeeTimecardDto Timecard(TimecardStatus status, DateTimeOffset? clockOut, params EmployeeTimecardBreakDto[] breaks) =>
        new(status)
        {
            EmployeePId = Guid.NewGuid(), WorkplacePId = Guid.NewGuid(),
            ClockIn = Nine, ClockOut = clockOut, TimecardBreaks = breaks.ToList(),
        };

    [Fact]
    public void Paid_hours_leave_out_accepted_unpaid_breaks_only()
    {
        // The shift from 9:00 to 17:00 is 8 hours. Only the accepted unpaid meal break (0.5) comes
        // off, giving 7.5. The rejected unpaid rest break stays paid, and the accepted paid rest
        // break adds 0.25 to PaidBreaks.
        var timecard = Timecard(TimecardStatus.Pending, Nine.AddHours(8),
            new() { Type = TimecardBreakType.UnpaidMealBreak, AcceptedStatus = true, BreakStart = Nine.AddHours(4), BreakEnd = Nine.AddHours(4.5) },
            new() { Type = TimecardBreakType.UnpaidRestBreak, AcceptedStatus = false, BreakStart = Nine.AddHours(6), BreakEnd = Nine.AddHours(6.25) },
            new() { Type = TimecardBreakType.PaidRestBreak, AcceptedStatus = true, BreakStart = Nine.AddHours(2), BreakEnd = Nine.AddHours(2.25) });

        Assert.Equal(8m, timecard.ShiftHours);
        Assert.Equal(7.5m, timecard.PaidHours);
        Assert.Equal(0.25m, timecard.PaidBreaks);
    }

    [Fact]
    public void An_open_break_is_allowed_only_while_the_timecard_is_in_progress()
    {
        // Leaving BreakEnd unset makes the break open; the same break is then judged under two
        // statuses.
        var openBreak = new EmployeeTimecardBreakDto { Type = TimecardBreakType.PaidRestBreak, BreakStart = Nine.AddHours(1) };

        Assert.True(Timecard(TimecardStatus.InProgress, Nine.AddHours(8), openBreak).ValidationResult.IsValid);
        Assert.Contains(Timecard(TimecardStatus.Pending, Nine.AddHours(8), openBreak).ValidationResult.Errors,
            e => e.ErrorMessage == EmployeeTimecardDtoValidator.CLOCK_OUT_REQUIRED);
    }

    // The timesheet of the week starting Monday the 14th, split by the default settings (overtime past
    // 8 hours a day or 40 a week), at workplaces in UTC.
    private static EarningsHoursRecord Timesheet(params EmployeeTimecardDto[] timecards)
    {
        var timesheet = new EmployeeTimesheetModel(new EmployeeDto(), timecards, new TimekeepingSettingsDto()) { PeriodStart = Nine.Date, PeriodEnd = Nine.Date.AddDays(6) };
        timesheet.CalculateEarningsHours();
        return timesheet.EarningHours;
    }

    /// <summary>
    /// Settings = { ... } has no new, so it sets the time zone on the Settings object the DTO
    /// already holds.
    /// </summary>
    private static WorkplaceDto Workplace() => new() { PublicId = Guid.NewGuid(), Settings = { DefaultTimeZoneId = "UTC" } };

    private static EmployeeTimecardDto Worked(WorkplaceDto workplace, DateTimeOffset clockIn, double hours, params EmployeeTimecardBreakDto[] breaks) =>
        new(TimecardStatus.Approved)
        {
            WorkplacePId = workplace.PublicId, Workplace = workplace,
            ClockIn = clockIn, ClockOut = clockIn.AddHours(hours), TimecardBreaks = breaks.ToList(),
        };

    [Fact]
    public void Hours_at_a_second_workplace_on_the_same_day_are_regular_until_the_week_reaches_40()
    {
        var (shop, office) = (Workplace(), Workplace());
        var monToThu = Enumerable.Range(0, 4).Select(day => Worked(shop, Nine.AddDays(day), 8));

        // Monday to Thursday give 32 hours. On Friday, 4 at the shop and 4 at the office make an
        // 8-hour day and a 40-hour week; neither passes its limit, so nothing is overtime.
        var hours = Timesheet([.. monToThu, Worked(shop, Nine.AddDays(4), 4), Worked(office, Nine.AddDays(4).AddHours(5), 4)]);

        Assert.Equal((40m, 0m), (hours.RegularHours, hours.OvertimeHours));
    }

    [Fact]
    public void An_unpaid_break_before_midnight_comes_off_only_the_day_it_was_taken()
    {
        var evening = Nine.AddHours(11);

        // The shift runs from 20:00 Monday to 4:00 Tuesday, 4 hours on each day. The 22:00 to
        // 22:30 break takes 0.5 off Monday, so 3.5 + 4 = 7.5.
        var hours = Timesheet(Worked(Workplace(), evening, 8,
            new EmployeeTimecardBreakDto { Type = TimecardBreakType.UnpaidMealBreak, AcceptedStatus = true, BreakStart = evening.AddHours(2), BreakEnd = evening.AddHours(2.5) }));

        Assert.Equal(7.5m, hours.TotalHours());
    }

    [Fact]
    public void A_timecard_still_clocked_in_adds_no_hours_to_the_timesheet()
    {
        var shop = Workplace();
        var open = Worked(shop, Nine.AddDays(1), 0);
        // Clearing ClockOut after building leaves Tuesday's approved card open, so only Monday's 8
        // hours count.
        open.ClockOut = null;

        Assert.Equal(8m, Timesheet(Worked(shop, Nine, 8), open).TotalHours());
    }
}
