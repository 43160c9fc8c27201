/*
 * Turns a list of payroll runs into a CSV report with one row per calendar month. Rows groups the
 * runs by the month of their payday and sums each total field across the group. It then formats
 * the sums with the invariant culture and packs them into MonthlyPayrollRow objects. ToCsvString
 * puts the header line above those rows and joins everything with "\n".
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Payroll.Reports.Rows;
using System.Globalization;

namespace PRIVETEC.Shared.Payroll.Reports;

/// <summary>
/// Stateless, so both methods can be called from any thread as long as the list passed in is not
/// being changed meanwhile.
/// </summary>
public static class MonthlyPayrollReport
{
    /// <summary>
    /// For an empty list the result is the header followed by a single "\n" and no data rows. The
    /// header names eleven columns, so GetRowString has to emit its values in the same order for
    /// the columns to line up.
    /// </summary>
    public static string ToCsvString(List<CheckPayroll> payrolls) =>
        $"Month,Total Liabilities,Employee Gross,Employee Net,Contractor Gross,Contractor Net,Benefits (ER),Benefits (EE),Deductions,Taxes (ER),Taxes (EE)\n{string.Join("\n", Rows(payrolls).Select(x => x.GetRowString()))}";

    /// <summary>
    /// Every payroll must have a Payday, because the grouping step reads Payday!.Value. The runs
    /// are sorted by payday before grouping, so the groups and the CSV rows appear in chronological
    /// order. The key is built with "MMM yyyy" under the current culture, which means month names
    /// can differ between machines. Two runs in the same month share one key and their totals are
    /// added together; for example, liabilities of 100.50 and 200 give 300.50 in that month's row.
    /// The chain of Selects adds one summed field per step, and the last step converts each sum to
    /// an invariant-culture string so the decimal separator is always a period.
    /// </summary>
    private static IEnumerable<MonthlyPayrollRow> Rows(List<CheckPayroll> payrolls)
    => payrolls.OrderBy(x => x.Payday)
        .GroupBy(x => x.Payday!.Value.Date.ToString("MMM yyyy"))
        .Select(payrollGroup => new
        {
            payrollGroup,
            month = payrollGroup.Key
        })
        .Select(b => new
        {
            b.payrollGroup,
            b.month,
            liability = b.payrollGroup.Sum(x => x.Totals.Liability)
        })
        .Select(b => new
        {
            b.payrollGroup,
            b.month,
            b.liability,
            employeeGross = b.payrollGroup.Sum(x => x.Totals.EmployeeGross)
        })
        .Select(b => new
        {
            b.payrollGroup,
            b.month,
            b.liability,
            b.employeeGross,
            employeeNet = b.payrollGroup.Sum(x => x.Totals.EmployeeNet)
        })
        .Select(b => new
        {
            b.payrollGroup,
            b.month,
            b.liability,
            b.employeeGross,
            b.employeeNet,
            contractorGross = b.payrollGroup.Sum(x => x.Totals.ContractorGross)
        })
        .Select(b => new
        {
            b.payrollGroup,
            b.month,
            b.liability,
            b.employeeGross,
            b.employeeNet,
            b.contractorGross,
            contractorNet = b.payrollGroup.Sum(x => x.Totals.ContractorNet)
        })
        .Select(b => new
        {
            b.payrollGroup,
            b.month,
            b.liability,
            b.employeeGross,
            b.employeeNet,
            b.contractorGross,
            b.contractorNet,
            companyBenefits = b.payrollGroup.Sum(x => x.Totals.CompanyBenefits)
        })
        .Select(b => new
        {
            b.payrollGroup,
            b.month,
            b.liability,
            b.employeeGross,
            b.employeeNet,
            b.contractorGross,
            b.contractorNet,
            b.companyBenefits,
            employeeBenefits = b.payrollGroup.Sum(x => x.Totals.EmployeeBenefits)
        })
        .Select(b => new
        {
            b.payrollGroup,
            b.month,
            b.liability,
            b.employeeGross,
            b.employeeNet,
            b.contractorGross,
            b.contractorNet,
            b.companyBenefits,
            b.employeeBenefits,
            deductions = b.payrollGroup.Sum(x => x.Totals.PostTaxDeductions)
        })
        .Select(b => new
        {
            b.payrollGroup,
            b.month,
            b.liability,
            b.employeeGross,
            b.employeeNet,
            b.contractorGross,
            b.contractorNet,
            b.companyBenefits,
            b.employeeBenefits,
            b.deductions,
            companyTaxes = b.payrollGroup.Sum(x => x.Totals.CompanyTaxes)
        })
        .Select(b => new
        {
            b.payrollGroup,
            b.month,
            b.liability,
            b.employeeGross,
            b.employeeNet,
            b.contractorGross,
            b.contractorNet,
            b.companyBenefits,
            b.employeeBenefits,
            b.deductions,
            b.companyTaxes,
            employeeTaxes = b.payrollGroup.Sum(x => x.Totals.EmployeeTaxes)
        })
        .Select(b => new MonthlyPayrollRow
        {
            Month = b.month,
            TotalLiabilities = b.liability.ToString(CultureInfo.InvariantCulture),
            EmployeeGross = b.employeeGross.ToString(CultureInfo.InvariantCulture),
            EmployeeNet = b.employeeNet.ToString(CultureInfo.InvariantCulture),
            ContractorGross = b.contractorGross.ToString(CultureInfo.InvariantCulture),
            ContractorNet = b.contractorNet.ToString(CultureInfo.InvariantCulture),
            BenefitsCompany = b.companyBenefits.ToString(CultureInfo.InvariantCulture),
            BenefitsEmployee = b.employeeBenefits.ToString(CultureInfo.InvariantCulture),
            Deductions = b.deductions.ToString(CultureInfo.InvariantCulture),
            TaxesCompany = b.companyTaxes.ToString(CultureInfo.InvariantCulture),
            TaxesEmployee = b.employeeTaxes.ToString(CultureInfo.InvariantCulture)
        });
}
