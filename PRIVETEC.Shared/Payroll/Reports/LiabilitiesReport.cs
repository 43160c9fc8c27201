/*
 * Builds a CSV summary of payroll liabilities from a list of payrolls. The rows are one per
 * distinct employee, then one per distinct contractor, then a totals row. GetPaymentRows flattens
 * every payroll's items and contractor payments and groups them by worker id. It passes each group
 * to a row builder, and ToCsvString joins the header and each row's string with newlines. Every
 * worker row shares one date range, and all amounts are formatted with the invariant culture.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Reports.Rows;

namespace PRIVETEC.Shared.Payroll.Reports;

public static class LiabilitiesReport
{
    #region Generate CSV

    /// <summary>
    /// An empty list throws before any row is built, because MinBy in GetPaymentRows returns null
    /// and its PeriodStart is then read.
    /// </summary>
    public static string ToCsvString(List<CheckPayroll> payrolls)
    {
        List<string> headerRow =
        [
            "Employee Id",
            "Name",
            "Payday Start",
            "Payday End",
            "Net",
            "Benefits (ER)",
            "Benefits (EE)",
            "Taxes (ER)",
            "Taxes (EE)"
        ];
        var paymentsToAdd = GetPaymentRows(payrolls);

        var headerString = string.Join(",", headerRow);
        var paymentsRows = paymentsToAdd.Select(x => x.GetRowString()).ToList();
        // The header is always written, and rows are separated by "\n" with no trailing newline,
        // so a single totals row still gives two lines.
        var rowsToCsv = headerString + "\n" + string.Join("\n", paymentsRows);

        return rowsToCsv;
    }

    /// <summary>
    /// The range runs from the PeriodStart of the payroll with the earliest Payday to the PeriodEnd
    /// of the one with the latest Payday. For example, paydays 15 and 31 with periods 1–14 and
    /// 15–30 give 1 to 30 on every row.
    /// </summary>
    private static IEnumerable<LiabilitiesSummaryRow> GetPaymentRows(List<CheckPayroll> payrolls)
    {
        // Get the payday start boundary
        DateTime? paydayStart = payrolls.MinBy(x => x.Payday)!.PeriodStart;

        // Get the payday end boundary
        DateTime? paydayEnd = payrolls.MaxBy(x => x.Payday)!.PeriodEnd;

        // Payroll items
        List<CheckPayrollItem> items = [.. payrolls.SelectMany(x => x.Items)];

        // Contractor Payments
        List<CheckContractorPayment> payments = [.. payrolls.SelectMany(x => x.ContractorPayments)];

        // Each distinct EmployeeId collects its items across all payrolls, and the name and public
        // id come from the first item's EmployeeDetails. NetPay values are summed with null
        // counted as 0, so items 100 and null give 100.
        var employeeRows =
            from employeeId in items.Select(x => x.EmployeeId).Distinct()
            let employeeItems = items.Where(x => x.EmployeeId == employeeId)
            let employee = employeeItems.FirstOrDefault()?.EmployeeDetails
            let earnings = employeeItems.SelectMany(x => x.Earnings)
            let benefits = employeeItems.SelectMany(x => x.Benefits)
            let taxes = employeeItems.SelectMany(x => x.Taxes)
            let net = employeeItems.Sum(x => x.NetPay ?? 0)
            select ConstructEmployeeRow(
                benefits.ToList(),
                taxes.ToList(),
                employee!.PublicId,
                employee.Name,
                paydayStart,
                paydayEnd,
                net);

        // Contractor payments are grouped the same way by ContractorId, with details taken from
        // the first payment in each group.
        var contractorRows =
            from contractorId in payments.Select(x => x.ContractorId).Distinct()
            let contractorItems = payments.Where(x => x.ContractorId == contractorId)
            let contractor = contractorItems.FirstOrDefault()?.ContractorDetails
            select ConstructContractorRow(
                contractorItems.ToList(),
                contractor!.PublicId,
                contractor.Name,
                paydayStart,
                paydayEnd);

        // The totals row sits in a one-element array so it can be appended with Concat after the
        // worker rows.
        LiabilitiesSummaryRow[] totalsRow = [
             ConstructTotalsRow(items, payments)
        ];
        // The sequence is lazy and is only evaluated when ToCsvString enumerates it. The order is
        // employees, then contractors, then totals.
        return employeeRows.Concat(contractorRows).Concat(totalsRow);
    }

    private static LiabilitiesSummaryRow ConstructEmployeeRow(
        List<CheckPayrollItemBenefit> benefits,
        List<CheckTax> taxes,
        Guid? employeePId,
        string employeeName,
        DateTime? paydayStart,
        DateTime? paydayEnd,
        decimal net)
    {
        // Null benefit contributions count as 0. Taxes are split by Payer, so a payer that is
        // neither Company nor Employee lands in neither column. Invariant formatting keeps "." as
        // the decimal mark, so amounts cannot introduce extra commas.
        LiabilitiesSummaryRow row = new()
        {
            WorkerId = employeePId.ToString()!,
            WorkerName = employeeName,
            PaydayStart = paydayStart?.ToString("yyyy-MM-dd"),
            PaydayEnd = paydayEnd?.ToString("yyyy-MM-dd"),
            Net = net.ToString(System.Globalization.CultureInfo.InvariantCulture),
            BenefitsCompany = benefits.Sum(x => x.CompanyContribution ?? 0)
                .ToString(System.Globalization.CultureInfo.InvariantCulture),
            BenefitsEmployee = benefits.Sum(x => x.EmployeeContribution ?? 0)
                .ToString(System.Globalization.CultureInfo.InvariantCulture),
            TaxesCompany = taxes
                .Where(x => x.Payer == CheckTaxPayer.Company)
                .Sum(x => x.Amount)
                .ToString(System.Globalization.CultureInfo.InvariantCulture),
            TaxesEmployee = taxes
                .Where(x => x.Payer == CheckTaxPayer.Employee)
                .Sum(x => x.Amount)
                .ToString(System.Globalization.CultureInfo.InvariantCulture)
        };

        return row;
    }

    private static LiabilitiesSummaryRow ConstructContractorRow(
        List<CheckContractorPayment> payments,
        Guid? contractorPId,
        string contractorName,
        DateTime? paydayStart,
        DateTime? paydayEnd)
    {
        // Only Net is set, so the benefit and tax columns stay unset for contractors.
        LiabilitiesSummaryRow row = new()
        {
            WorkerId = contractorPId.ToString()!,
            WorkerName = contractorName,
            PaydayStart = paydayStart?.ToString("yyyy-MM-dd"),
            PaydayEnd = paydayEnd?.ToString("yyyy-MM-dd"),
            Net = payments.Sum(x => x.NetPay).ToString(System.Globalization.CultureInfo.InvariantCulture)
        };

        return row;
    }

    private static LiabilitiesSummaryRow ConstructTotalsRow(
        List<CheckPayrollItem> items,
        List<CheckContractorPayment> payments)
    {
        // The totals row leaves the id, name and date columns unset. Summing nullable NetPay skips
        // nulls, so contractor payments of 100 plus employee items of 250.50 and null give 350.50.
        // The benefit and tax totals cover employee items only, matching the employee rows.
        LiabilitiesSummaryRow row = new()
        {
            // Net paid
            Net = (payments.Sum(x => x.NetPay) +
                          items.Sum(x => x.NetPay))
                          .GetValueOrDefault().ToString(System.Globalization.CultureInfo.InvariantCulture),

            // Employee Benefits (Company Payments)
            BenefitsCompany = items.SelectMany(x => x.Benefits)
                .Sum(x => x.CompanyContribution ?? 0).ToString(System.Globalization.CultureInfo.InvariantCulture),

            // Employee Benefits (Employee Payments)
            BenefitsEmployee = items.SelectMany(x => x.Benefits)
                .Sum(x => x.EmployeeContribution ?? 0).ToString(System.Globalization.CultureInfo.InvariantCulture),

            // Taxes (Company Payments)
            TaxesCompany = items.SelectMany(x => x.Taxes)
                .Where(x => x.Payer == CheckTaxPayer.Company)
                .Sum(x => x.Amount).ToString(System.Globalization.CultureInfo.InvariantCulture),

            // Taxes (Employee Payments)
            TaxesEmployee = items.SelectMany(x => x.Taxes)
                .Where(x => x.Payer == CheckTaxPayer.Employee)
                .Sum(x => x.Amount).ToString(System.Globalization.CultureInfo.InvariantCulture)
        };

        return row;
    }

    #endregion
}
