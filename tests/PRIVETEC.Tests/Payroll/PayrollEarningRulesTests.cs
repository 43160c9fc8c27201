/*
 * Checks payroll rules that need no API: the earnings lines an employee payment makes, a
 * contractor item's gross and net pay, and the CSV written by the summary and earnings reports.
 * The CSV is parsed back with the Visual Basic TextFieldParser, so a quoted field that holds
 * commas counts as one column.
 */
using Microsoft.VisualBasic.FileIO;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Payroll.Earnings;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.Reports;
using PRIVETEC.Shared.Payroll.Wage;
using Xunit;

namespace PRIVETEC.Tests.Payroll;

/// <summary>
/// The rules a payroll preview's gross pay rests on: how an entered payment becomes the provider's
/// earnings lines, and a contractor's gross pay; and the columns the payroll reports' CSV puts them in.
/// </summary>
public class PayrollEarningRulesTests
{
    /// <summary>
    /// A shared workplace for the payment tests; these tests only need some workplace to be set on
    /// a payment.
    /// </summary>
    private static readonly PayrollWorkplace Workplace = new(Guid.NewGuid(), "wrk_1", "Main Office", null!);

    [Fact]
    public void A_non_exempt_salaried_payment_is_paid_by_the_hour_at_the_yearly_rate_over_2080_hours()
    {
        // Worked number: 52,000 a year over 2,080 hours is 25 an hour, and 25 times 80 regular
        // hours gives the single Hourly line of 2,000.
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
        // With no Workplace set, neither the hours nor the bonus yield a line, and the payment
        // raises ShowWorkplaceError.
        var payment = new PayrollEmployeePaymentDto { PayRate = 25, RegularHours = 10, Bonus = 100 };

        Assert.Empty(payment.Earnings());
        Assert.True(payment.ShowWorkplaceError);
    }

    [Fact]
    public void A_contractor_is_paid_rate_times_hours_and_the_flat_rate_without_hours()
    {
        // 40 an hour times 5 hours gives 200 gross, and the 15 reimbursement is added only to net,
        // giving 215. With no hours, the 500 rate is the whole gross.
        var hourly = new PayrollContractorItemDto { PayRate = 40, Hours = 5, Reimbursement = 15 };
        var flat = new PayrollContractorItemDto { PayRate = 500 };

        Assert.Equal(200, hourly.GrossPay);
        Assert.Equal(215, hourly.NetPay);
        Assert.Equal(500, flat.GrossPay);
    }

    private static List<string[]> CsvRows(string csv)
    {
        // TextFieldParser keeps a quoted field whole even when it holds commas. Reading only while
        // EndOfData is false keeps ReadFields from running past the end.
        using var parser = new TextFieldParser(new StringReader(csv)) { Delimiters = [","] };
        var rows = new List<string[]>();
        while (!parser.EndOfData) rows.Add(parser.ReadFields()!);
        return rows;
    }

    [Fact]
    public void A_name_or_address_with_commas_stays_in_its_own_report_column()
    {
        // One employee item and one contractor payment; the contractor's name holds a comma, so
        // the report must quote it.
        var payroll = new CheckPayroll
        {
            Id = "pay_1", PeriodStart = new(2030, 1, 1), PeriodEnd = new(2030, 1, 14), Payday = new(2030, 1, 18),
            Items =
            [
                new()
                {
                    EmployeeDetails = new(Guid.NewGuid(), "Grace Hopper", "grace@example.com"), Taxes = [],
                    Earnings = [new() { Workplace = "wrk_1", Type = CheckEarningType.Hourly, Hours = 10, PayRate = 25, Amount = 250 }],
                },
            ],
            ContractorPayments = [new() { ContractorDetails = new(Guid.NewGuid(), "Babbage & Co, LLC", "co@example.com"), Amount = 500 }],
        };
        // This workplace is matched to the employee's earning by its CheckWorkplaceId; the
        // contractor payment names no workplace.
        var workplace = new WorkplaceDto { CheckWorkplaceId = "wrk_1", Name = "Main Office", Address = new() { Street1 = "1 Main St", City = "Springfield" } };

        // The trailing empty lists are further report inputs, left empty here.
        var summary = CsvRows(PayrollSummaryReport.ToCsvString([payroll], []));
        var earnings = CsvRows(PayrollEarningsReport.ToCsvString([payroll], [workplace], []));

        // Row 0 is the header. The name sits in column 1 of the summary and column 2 of the
        // earnings report, and in both the comma name stays whole.
        Assert.Equal(["Name", "Grace Hopper", "Babbage & Co, LLC"], summary.Select(row => row[1]));
        Assert.Equal(["Name", "Grace Hopper", "Babbage & Co, LLC"], earnings.Select(row => row[2]));
        // Column 7 holds the workplace's FullAddress for the employee row and is blank for the
        // contractor row.
        Assert.Equal(["Workplace Address", workplace.Address.FullAddress, ""], earnings.Select(row => row[7]));
    }
}
