/*
 * Extension methods keep an employee's payroll item and its per-workplace payments in step, then
 * turn the item into a CheckPayrollItem. LoadTimesheet matches each workplace found in a timesheet
 * to a payment. It reuses a matching or unassigned payment, or creates one through
 * AddEmployeePayment, then loads that workplace's hours and drops untouched zero-gross payments.
 * UpdatePassthroughValues copies the item's frequency and FLSA status onto every payment, and both
 * Add methods call it. ToCheckPayrollItem gathers the filtered earnings and reimbursements from
 * Earnings and Reimbursements.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models.Payroll.Timekeeping;
using PRIVETEC.Shared.Payroll.Wage;

// ReSharper disable once CheckNamespace
namespace PRIVETEC.Shared.Payroll.Payroll;

public static class PayrollEmployeeItemDtoExtensions
{
    #region Employee Payments

    public static void AddEmployeePayment(this PayrollEmployeeItemDto employeeItem, PayrollEmployeePaymentDto payment)
    {
        employeeItem.Payments.Add(payment);
        // Runs after the add so the new payment also receives the item's frequency and FLSA
        // status, and existing payments are refreshed at the same time.
        employeeItem.UpdatePassthroughValues();
    }

    public static void RemoveEmployeePayment(this PayrollEmployeeItemDto employeeItem, Guid employeePaymentPId)
    {
        // Removes every payment carrying that id, so duplicates go too; an unknown id removes
        // nothing.
        employeeItem.Payments.RemoveAll(x => x.PublicId == employeePaymentPId);
    }

    #endregion

    #region Employee Reimbursements

    public static void AddEmployeeReimbursement(this PayrollEmployeeItemDto employeeItem,
        PayrollEmployeeReimbursementDto reimbursement)
    {
        employeeItem.Reimbursements.Add(reimbursement);
        employeeItem.UpdatePassthroughValues();
    }

    public static void RemoveEmployeeReimbursement(this PayrollEmployeeItemDto employeeItem,
        Guid employeeReimbursementPId)
    {
        employeeItem.Reimbursements.RemoveAll(x => x.PublicId == employeeReimbursementPId);
    }

    #endregion

    /// <summary>
    /// These fields are JSON-ignored on the payment, so after deserialization they stay null until
    /// this copies them in from the item.
    /// </summary>
    public static void UpdatePassthroughValues(this PayrollEmployeeItemDto employeeItem)
    {
        employeeItem.Payments.ForEach(x =>
        {
            x.Frequency = employeeItem.Frequency;
            x.FlsaOvertimeExemptionStatus = employeeItem.FlsaOvertimeExemptionStatus;
        });
    }

    public static void LoadWageInformation(this PayrollEmployeeItemDto employeeItem,
        PayrollEmployeePaymentDto employeePayment)
    {
        var wagePeriod = employeeItem.Employee.DefaultWagePeriod;
        var payRate = employeeItem.Employee.DefaultPayRate;

        // The rate is set even when either default is null, passing the null through AdjustedRate.
        // IsSalaryRate is only assigned when both defaults exist; otherwise it keeps its prior
        // value.
        employeePayment.PayRate = wagePeriod.AdjustedRate(payRate);

        if (payRate != null && wagePeriod != null)
            employeePayment.IsSalaryRate = wagePeriod.Value.WageType() == WageType.Salary;
    }

    public static void LoadTimesheet(this PayrollEmployeeItemDto employeeItem, EmployeeTimesheetModel timesheet)
    {
        // Earnings hours are computed first, before the per-workplace lookups below read from the
        // timesheet.
        timesheet.CalculateEarningsHours();

        var updatedAggregateEarnings = new List<PayrollEmployeePaymentDto>();

        // Workplace
        var workplaces = timesheet.Timecards.Select(x => x.Workplace).DistinctBy(x => x.PublicId).ToList();

        foreach (var workplace in workplaces)
        {
            var payrollWorkplace = new PayrollWorkplace(workplace.PublicId!.Value, workplace.CheckWorkplaceId,
                workplace.Name, workplace.Address);

            // Workplaces the employee isn't assigned to are skipped. Their hours are never loaded,
            // and their payments are not protected from the clean step.
            if (employeeItem.Employee.Workplaces.All(x => x.WorkplacePId != payrollWorkplace.WorkplacePId))
                continue;

            var employeePayment = employeeItem.Payments.FirstOrDefault(payment =>
                payment.Workplace?.WorkplacePId == payrollWorkplace.WorkplacePId);

            // Falls back to a payment with no workplace, which is then claimed for this one.
            // Example: with payments for W1 and one unassigned, and timecards at W1 and W2, W1
            // reuses its payment and W2 takes the unassigned one.
            employeePayment ??= employeeItem.Payments.FirstOrDefault(payment => payment.Workplace == null);

            if (employeePayment != null)
            {
                employeePayment.Workplace = payrollWorkplace;
                var earningsHours = timesheet.EarningHoursByWorkplace(payrollWorkplace.WorkplacePId);
                employeePayment.LoadEarningHours(earningsHours);
            }
            else
            {
                employeePayment = new PayrollEmployeePaymentDto
                {
                    EmployeeItemPId = employeeItem.PublicId,
                    Workplace = payrollWorkplace
                };

                // Added through AddEmployeePayment so the passthrough values are set before the
                // hours load.
                employeeItem.AddEmployeePayment(employeePayment);
                var earningsHours = timesheet.EarningHoursByWorkplace(payrollWorkplace.WorkplacePId);
                employeePayment.LoadEarningHours(earningsHours);
            }

            updatedAggregateEarnings.Add(employeePayment);
        }

        // Clean
        employeeItem.Payments.RemoveAll(x => x.GrossEarnings == 0 && !updatedAggregateEarnings.Contains(x));
    }

    public static CheckPayrollItem ToCheckPayrollItem(this PayrollEmployeeItemDto employeeItem,
        string checkPayrollId, CheckPayrollItem? checkPayrollItem = null)
    {
        // When an existing item is passed in, its payroll and employee ids are kept. Payment
        // method, tax method, earnings and reimbursements are always overwritten.
        checkPayrollItem ??= new CheckPayrollItem();
        checkPayrollItem.Payroll ??= checkPayrollId;
        checkPayrollItem.EmployeeId ??= employeeItem.Employee.CheckEmployeeId;
        checkPayrollItem.PaymentMethod = employeeItem.PaymentMethod;
        checkPayrollItem.SupplementalTaxCalcMethod = employeeItem.SupplementalTaxCalcMethod;

        checkPayrollItem.Earnings = employeeItem.Earnings();
        checkPayrollItem.Reimbursements = employeeItem.Reimbursements();

        return checkPayrollItem;
    }

    public static List<CheckEarning> Earnings(this PayrollEmployeeItemDto employeeItem)
    {
        var earnings = new List<CheckEarning>();

        foreach (var payment in employeeItem.Payments)
            earnings.AddRange(payment.Earnings());

        // Earnings whose type falls in the Hidden category are left out of the result.
        earnings.RemoveAll(x => x.Type.Category() == "Hidden");

        return earnings;
    }

    public static List<CheckReimbursement> Reimbursements(this PayrollEmployeeItemDto employeeItem)
    {
        var reimbursements = new List<CheckReimbursement>();

        foreach (var reimbursement in employeeItem.Reimbursements)
        {
            // Null, zero and negative amounts are skipped, and a missing description becomes
            // General Reimbursement.
            if (reimbursement.Amount is > 0)
                reimbursements.Add(new CheckReimbursement
                {
                    Description = reimbursement.Description ?? "General Reimbursement",
                    Amount = reimbursement.Amount
                });
        }

        return reimbursements;
    }
}
