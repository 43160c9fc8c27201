using PRIVETEC.Shared.Payroll.Earnings;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.Wage;
using Xunit;

namespace PRIVETEC.Tests.Payroll;

/// <summary>
/// The rules a payroll preview's gross pay rests on: how an entered payment becomes the provider's
/// earnings lines, and a contractor's gross pay.
/// </summary>
public class PayrollEarningRulesTests
{
    private static readonly PayrollWorkplace Workplace = new(Guid.NewGuid(), "wrk_1", "Main Office", null!);

    [Fact]
    public void A_non_exempt_salaried_payment_is_paid_by_the_hour_at_the_yearly_rate_over_2080_hours()
    {
        var payment = new PayrollEmployeePaymentDto
        {
            Workplace = Workplace, IsSalaryRate = true, PayRate = 52_000, RegularHours = 80,
            FlsaOvertimeExemptionStatus = FlsaOvertimeExemptionStatus.NonExempt,
        };

        var earning = Assert.Single(payment.Earnings());

        Assert.Equal(CheckEarningType.Hourly, earning.Type);
        Assert.Equal(2_000, earning.Amount);
    }

    [Fact]
    public void A_payment_without_a_workplace_makes_no_earnings_lines()
    {
        var payment = new PayrollEmployeePaymentDto { PayRate = 25, RegularHours = 10, Bonus = 100 };

        Assert.Empty(payment.Earnings());
        Assert.True(payment.ShowWorkplaceError);
    }

    [Fact]
    public void A_contractor_is_paid_rate_times_hours_and_the_flat_rate_without_hours()
    {
        var hourly = new PayrollContractorItemDto { PayRate = 40, Hours = 5, Reimbursement = 15 };
        var flat = new PayrollContractorItemDto { PayRate = 500 };

        Assert.Equal(200, hourly.GrossPay);
        Assert.Equal(215, hourly.NetPay);
        Assert.Equal(500, flat.GrossPay);
    }
}
