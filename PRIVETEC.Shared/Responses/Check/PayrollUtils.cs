/*
 * Builds regular payrolls and converts a payroll to and from per-person payment objects. The
 * Construct methods expand a payroll's items and contractor payments into payment objects, adding
 * new entries in a draft for people who have none. DeconstructPayments turns those payments back
 * into items and contractor payments, keeping only entries that carry money, and writes them onto
 * the payroll.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Check.Employee;
using static PRIVETEC.Shared.Payroll.Earnings.CheckEarningType;
using PRIVETEC.Shared.Models.Check;
using PRIVETEC.Shared.DTOs.Check.Contractor;
using PRIVETEC.Shared.Payroll.PaySchedule;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Earnings;
namespace PRIVETEC.Shared.Responses.Check;

public static class PayrollUtils
{
    /// <summary>
    /// Overload that passes the company's Id on to the string version.
    /// </summary>
    public static CheckPayroll NewRegularPayroll(
        CheckCompany company,
        PayScheduleDto paySchedule,
        CheckPayday payday)
    {
        return NewRegularPayroll(company.Id, paySchedule, payday);
    }

    public static CheckPayroll NewRegularPayroll(
        string companyId,
        PayScheduleDto paySchedule,
        CheckPayday payday)
    {
        // Dates come straight from the payday, the schedule supplies its CheckPayScheduleId and
        // frequency, and the type is always Regular.
        return new CheckPayroll
        {
            Company = companyId,
            ApprovalDeadline = payday.ApprovalDeadline,
            PeriodStart = payday.PeriodStart,
            PeriodEnd = payday.PeriodEnd,
            Payday = payday.Payday,
            PaySchedule = paySchedule.CheckPayScheduleId,
            PayFrequency = paySchedule.Frequency,
            Type = CheckPayrollType.Regular,
        };
    }

    public static List<CheckEmployeePayment> ConstructEmployeePayments(
        CheckPayroll payroll,
        List<CheckEmployee> employees,
        List<CheckWorkplace> workplaces,
        List<CheckEarningCode> earningCodes)
    {
        var employeePayments = new List<CheckEmployeePayment>();

        foreach (var payrollItem in payroll.Items)
        {
            // An item whose employee is not in the list gets a null employee here.
            var employee = employees.FirstOrDefault(x => x.Id == payrollItem.EmployeeId);
            // A non-draft payroll keeps every item; a draft keeps an item only when its employee
            // was found and is active, so items of inactive or unknown employees are dropped.
            if (payroll.Status != CheckPayrollStatus.Draft ||
                employee?.Active == true)
                employeePayments.Add(new CheckEmployeePayment(payroll, payrollItem, employee,
                    earningCodes, workplaces));
        }

        // Only drafts gain entries: each active employee with no payment yet gets a new payroll
        // item, so every active employee appears in a draft.
        if (payroll.Status == CheckPayrollStatus.Draft)
            foreach (var employee in employees.Where(x =>
                         employeePayments.All(y => x.Id != y.Employee.Id) && x.Active))
            {
                var payrollItem = new CheckPayrollItem(payroll.Id, employee);
                var employeePayment = new CheckEmployeePayment(payroll, payrollItem, employee, earningCodes,
                    workplaces);
                employeePayment.AddAggregatedEarnings();
                employeePayments.Add(employeePayment);
            }

        return employeePayments;
    }

    public static List<CheckPayrollItem> DeconstructEmployeePayments(
        List<CheckEmployeePayment> employeePayments)
    {
        var items = new List<CheckPayrollItem>();
        foreach (var employeePayment in employeePayments)
        {
            var item = employeePayment.PayrollItem;
            var (earnings, reimbursements) = employeePayment.DeconstructAggregatedEarnings();

            // An item is kept only with at least one earning or reimbursement; a null list counts
            // as empty because ?.Count > 0 is false for null.
            if (earnings?.Count > 0 || reimbursements?.Count > 0)
            {
                item.Earnings = earnings;
                item.Reimbursements = reimbursements;
                items.Add(item);
            }
        }

        return items;
    }

    public static List<CheckContractorPaymentItemPair> ConstructContractorPayments(
        CheckPayroll payroll,
        List<CheckContractor> contractors)
    {
        var paymentPairs = new List<CheckContractorPaymentItemPair>();

        foreach (var payment in payroll.ContractorPayments)
        {
            // A payment whose contractor is missing from the list is still kept, paired with a
            // null contractor.
            var contractor = contractors.FirstOrDefault(x => x.Id == payment.ContractorId);
            paymentPairs.Add(new CheckContractorPaymentItemPair(contractor, payment));
        }

        // In a draft every listed contractor without a payment gets a new one; unlike employees
        // there is no active filter, and ?. guards the null contractors paired above.
        if (payroll.Status == CheckPayrollStatus.Draft)
            foreach (var contractor in contractors.Where(x =>
                         paymentPairs.All(y => x.Id != y.Contractor?.Id)))
            {
                var payment = new CheckContractorPayment(payroll.Id, contractor);
                paymentPairs.Add(new CheckContractorPaymentItemPair(contractor, payment));
            }

        return paymentPairs;
    }

    public static List<CheckContractorPayment> DeconstructContractorPayments(
        List<CheckContractorPaymentItemPair> contractorPaymentPairs)
    {
        // Keeps a payment only when its amount or reimbursement is positive; e.g. amount 0 with
        // reimbursement 0 is dropped.
        return contractorPaymentPairs
            .Where(x => x.Payment.Amount > 0 || x.Payment.Reimbursement > 0)
            .Select(x => x.Payment)
            .ToList();
    }

    /// <summary>
    /// Replaces the payroll's items and contractor payments with the filtered lists and returns the
    /// same instance, so the argument itself is changed.
    /// </summary>
    public static CheckPayroll DeconstructPayments(
        CheckPayroll payroll,
        List<CheckEmployeePayment> employeePayments,
        List<CheckContractorPaymentItemPair> contractorPaymentPairs)
    {
        var items = DeconstructEmployeePayments(employeePayments);
        var contractorPayments = DeconstructContractorPayments(contractorPaymentPairs);

        payroll.Items = items;
        payroll.ContractorPayments = contractorPayments;
        return payroll;
    }
}
