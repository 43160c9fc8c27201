/*
 * Builds payment views straight from payroll models, with no API. EmployeePayment is built from
 * one payroll item and an employee, and GarridexPayroll's EmployeePayments from a paid payroll and
 * its employee list.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Models.Check.Payroll;
using PRIVETEC.Shared.Payroll.Earnings;
using PRIVETEC.Shared.Payroll.Wage;
using Xunit;

namespace PRIVETEC.Tests.Shared;

public class EmployeePaymentTests
{
    [Fact]
    public void A_saved_hourly_earning_keeps_its_own_rate_rather_than_the_current_wage()
    {
        var employee = new EmployeeDto { Workplaces = [new WorkplaceDto { CheckWorkplaceId = "wrk_1" }] };
        employee.WageDetails.PayRate = 20;
        employee.WageDetails.WagePeriod = WagePeriod.Hourly;
        // The saved earning's rate of 30 differs from the employee's current 20, so the result
        // tells them apart: 10 hours at 30 makes 300 gross, where the current wage would make 200.
        var item = new CheckPayrollItem { Earnings = [new CheckEarning { Workplace = "wrk_1", Type = CheckEarningType.Hourly, Hours = 10, PayRate = 30 }] };

        // The payroll is a weekly regular payroll, and the second argument is passed empty.
        var payment = new EmployeePayment(CheckPayFrequency.Weekly, [], employee, item, isRegularPayroll: true);

        var earning = Assert.Single(payment.AggregatedEarnings);
        Assert.Equal(30, earning.PayRate);
        Assert.Equal(300, payment.GrossEarnings);
    }

    [Fact]
    public void A_paid_payroll_keeps_the_payment_of_an_employee_no_longer_listed()
    {
        // Only emp_1 has a matching employee; the second item's employee id matches no one in the
        // list.
        var employee = new EmployeeDto { CheckEmployeeId = "emp_1", FirstName = "Grace", Workplaces = [new WorkplaceDto { CheckWorkplaceId = "wrk_1" }] };
        CheckPayrollItem Item(string employeeId) => new() { EmployeeId = employeeId, Earnings = [new CheckEarning { Workplace = "wrk_1", Type = CheckEarningType.Hourly, Hours = 10, PayRate = 30, Amount = 300 }] };
        // Because the payroll is Paid, both items are kept in order, and the unmatched one carries
        // a null Employee.
        var payroll = new CheckPayroll { Status = CheckPayrollStatus.Paid, PayFrequency = CheckPayFrequency.Weekly, Items = [Item("emp_1"), Item("emp_removed")] };

        var payments = new GarridexPayroll(payroll, [employee], [], []).EmployeePayments;

        Assert.Equal([null, employee], payments.Select(x => x.Employee));
    }
}
