// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.PaySchedule;

namespace PortalApi.Routes;

/// <summary>
/// PaySchedule/Paydays (006's PayScheduleService): the next paydays of a pay schedule from startDate
/// (today when not given), each with its pay period and approval deadline, worked out from the
/// schedule's frequency, first payday (and second, for twice a month) and first period end, as the
/// payroll provider would. The deadline is four business days before the payday.
/// </summary>
public static class PayScheduleRoutes
{
    private const int Count = 12;
    private const int ProcessingBusinessDays = 4;

    public static void Map(RouteGroupBuilder api)
    {
        // The client sends startDate= (empty) when it has none: that is "from today", not a bad request.
        api.MapGet("PaySchedule/Paydays", (Guid? paySchedulePId, string? startDate, HttpContext context, PortalStore store) =>
        {
            var me = SignedInUser.Of(context);
            if (me is null) return Answers.Unauthorized();
            PayScheduleDto? schedule;
            lock (store.Gate)
            {
                var records = store.Collection($"{me.Profile.BusinessPId}/PaySchedule");
                schedule = paySchedulePId is not null && records.TryGetValue(paySchedulePId.Value.ToString(), out var record)
                    ? System.Text.Json.JsonSerializer.Deserialize<PayScheduleDto>(record, Json.Options)
                    : null;
            }
            if (schedule is null) return Answers.NotFound("The pay schedule");
            return Answers.Ok(Paydays(schedule, DateOnly.FromDateTime(DateTime.TryParse(startDate, System.Globalization.CultureInfo.InvariantCulture, out var start) ? start : DateTime.UtcNow)));
        });
    }

    public static List<CheckPayday> Paydays(PayScheduleDto schedule, DateOnly from)
    {
        // The pay period ends the same number of days before each payday as it does for the first one.
        var lag = schedule.FirstPayday.DayNumber - schedule.FirstPeriodEnd.DayNumber;
        var paydays = new List<CheckPayday>();
        var previousEnd = PeriodEnd(Payday(schedule, -1), lag);
        for (var i = 0; paydays.Count < Count && i < 1000; i++)
        {
            var payday = Payday(schedule, i);
            var periodEnd = PeriodEnd(payday, lag);
            if (payday >= from)
                paydays.Add(new CheckPayday
                {
                    Payday = payday.ToDateTime(TimeOnly.MinValue),
                    PeriodStart = previousEnd.AddDays(1).ToDateTime(TimeOnly.MinValue),
                    PeriodEnd = periodEnd.ToDateTime(TimeOnly.MinValue),
                    ApprovalDeadline = BusinessDaysBefore(payday, ProcessingBusinessDays).ToDateTime(TimeOnly.MinValue),
                });
            previousEnd = periodEnd;
        }
        return paydays;
    }

    /// <summary>The schedule's payday number n (0 is the first payday; -1 the one before it).</summary>
    private static DateOnly Payday(PayScheduleDto schedule, int n)
    {
        var first = schedule.FirstPayday;
        return schedule.Frequency switch
        {
            CheckPayFrequency.Weekly => first.AddDays(7 * n),
            CheckPayFrequency.Biweekly => first.AddDays(14 * n),
            CheckPayFrequency.Semimonthly => SemimonthlyPayday(first, schedule.SecondPayday, n),
            CheckPayFrequency.Quarterly => SameDay(first, 3 * n),
            CheckPayFrequency.Annually => SameDay(first, 12 * n),
            _ => SameDay(first, n),
        };
    }

    /// <summary>Twice a month: on the first payday's day and the second's (the last day of the month when none is set).</summary>
    private static DateOnly SemimonthlyPayday(DateOnly first, DateOnly? second, int n)
    {
        var month = (int)Math.Floor(n / 2.0);
        return n - 2 * month == 0
            ? SameDay(first, month)
            : second is { } other ? SameDay(other, month) : EndOfMonth(first.AddMonths(month));
    }

    /// <summary>The same day of the month, months later (the month's last day where it is shorter).</summary>
    private static DateOnly SameDay(DateOnly date, int months)
    {
        var month = new DateOnly(date.Year, date.Month, 1).AddMonths(months);
        return new DateOnly(month.Year, month.Month, Math.Min(date.Day, DateTime.DaysInMonth(month.Year, month.Month)));
    }

    private static DateOnly EndOfMonth(DateOnly date) => new(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));

    private static DateOnly PeriodEnd(DateOnly payday, int lag) => payday.AddDays(-lag);

    private static DateOnly BusinessDaysBefore(DateOnly day, int count)
    {
        while (count > 0)
        {
            day = day.AddDays(-1);
            if (day.DayOfWeek is not DayOfWeek.Saturday and not DayOfWeek.Sunday) count--;
        }
        return day;
    }
}
