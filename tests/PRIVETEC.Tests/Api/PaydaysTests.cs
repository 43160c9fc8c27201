using PortalApi.Routes;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.PaySchedule;
using Xunit;

namespace PRIVETEC.Tests.Api;

/// <summary>The stand-in's payday rule, which PaySchedule/Paydays answers with.</summary>
public class PaydaysTests
{
    [Fact]
    public void Semimonthly_paydays_follow_both_days_with_back_to_back_periods_and_deadlines_on_business_days()
    {
        var schedule = new PayScheduleDto { Frequency = CheckPayFrequency.Semimonthly, FirstPayday = new DateOnly(2027, 1, 15), SecondPayday = new DateOnly(2027, 1, 31), FirstPeriodEnd = new DateOnly(2027, 1, 10) };

        // The January paydays fall before the date passed, so the expected list starts after it.
        var paydays = PayScheduleRoutes.Paydays(schedule, new DateOnly(2027, 2, 1));

        // The second payday is set on the 31st and is expected on a shorter month's last day.
        Assert.Equal([new DateTime(2027, 2, 15), new DateTime(2027, 2, 28), new DateTime(2027, 3, 15)], paydays.Take(3).Select(p => p.Payday));
        Assert.All(paydays.Zip(paydays.Skip(1)), pair => Assert.Equal(pair.First.PeriodEnd.AddDays(1), pair.Second.PeriodStart));
        // 2027-02-15 is a Monday: four business days before it is Tuesday the 9th.
        Assert.Equal(new DateTime(2027, 2, 9), paydays[0].ApprovalDeadline);
    }
}
