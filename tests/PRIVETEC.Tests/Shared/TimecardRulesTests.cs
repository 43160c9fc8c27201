using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;
using Xunit;

namespace PRIVETEC.Tests.Shared;

public class TimecardRulesTests
{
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
        var openBreak = new EmployeeTimecardBreakDto { Type = TimecardBreakType.PaidRestBreak, BreakStart = Nine.AddHours(1) };

        Assert.True(Timecard(TimecardStatus.InProgress, Nine.AddHours(8), openBreak).ValidationResult.IsValid);
        Assert.Contains(Timecard(TimecardStatus.Pending, Nine.AddHours(8), openBreak).ValidationResult.Errors,
            e => e.ErrorMessage == EmployeeTimecardDtoValidator.CLOCK_OUT_REQUIRED);
    }
}
