/*
 * Builds a CSV payroll details report with one row per employee payroll item and one per
 * contractor payment across all given payrolls. The earning, benefit, deduction and tax header
 * sequences are derived once from every payroll, then handed to each employee row builder, so that
 * row's dynamic cells follow the same order as the header columns. Employee rows from all payrolls
 * come first, then contractor rows, which fill only the fixed columns. Header cells are escaped
 * with the summary report's CSV escaper.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.Payroll.Earnings;
using PRIVETEC.Shared.Payroll.Reports.Headers;
using PRIVETEC.Shared.Payroll.Reports.Rows;
using System.Linq;

namespace PRIVETEC.Shared.Payroll.Reports;

public static class PayrollDetailsReport
{
    public static string ToCsvString(this IEnumerable<CheckPayroll> payrolls, IEnumerable<EarningCodeDto> earningCodes)
    {
        // The headers are gathered across every payroll, so a column exists if any payment uses
        // it. Rows that lack that item still get a cell computed from an empty match.
        var earningHeaders = ReportHeaderUtilities.GetEarningHeaders(payrolls, earningCodes);
        var benefitHeaders = ReportHeaderUtilities.GetBenefitsHeaders(payrolls);
        var deductionHeaders = ReportHeaderUtilities.GetDeductionHeaders(payrolls);
        var taxHeaders = ReportHeaderUtilities.GetTaxHeaders(payrolls);

        List<string> headers =
        [
            "Payroll Id",
            "Worker Id",
            "Name",
            "Payroll Type",
            "Payment Method",
            "Check #",
            "Period Start",
            "Period End",
            "Payday",
            "Net",
            "Gross",
            "Reimbursement"
        ];
        headers.AddRange(earningHeaders.Select(x => x.Description));
        // Each benefit header becomes two columns, employer (ER) then employee (EE). This matches
        // the two cells ConstructBenefits adds per header in the same order.
        headers.AddRange(benefitHeaders.SelectMany(x => new[] { $"{x.Description} (ER)", $"{x.Description} (EE)" }));
        headers.AddRange(deductionHeaders.Select(x => x.Description));
        headers.AddRange(taxHeaders.Select(x => x.Description));

        var rows = GetPaymentRows(earningHeaders, benefitHeaders, deductionHeaders, taxHeaders, payrolls);

        string headerString = string.Join(",", headers.Select(PayrollSummaryReport.EscapeCsv));
        // Both rows and rowStrings are lazy, so the rows are built while string.Join runs.
        IEnumerable<string> rowStrings = rows.Select(x => x.GetRowString());

        // Rows are joined with "\n" and cells with ",", quoting a cell that holds a comma, quote or
        // line break. With no payments, the output is the header line followed by one trailing
        // newline.
        return headerString + "\n" + string.Join("\n", rowStrings);
    }

    private static IEnumerable<PayrollDetailsPaymentRow> GetPaymentRows(IEnumerable<EarningHeader> earningHeaders, IEnumerable<BenefitHeader> benefitHeaders, IEnumerable<DeductionHeader> deductionHeaders, IEnumerable<TaxHeader> taxHeaders, IEnumerable<CheckPayroll> payrolls)
    {
        // Pairs each payroll item with its payroll so the row can read payroll-level fields. The
        // employee name is asserted non-null with the null-forgiving operator.
        var employeePayrollRows = payrolls
            .SelectMany(payroll => payroll.Items, (payroll, item) => new { payroll, item })
            .Select(b => new { b, b.item.EmployeeDetails })
            .Select(b => ConstructEmployeePaymentRow(earningHeaders, benefitHeaders, deductionHeaders, taxHeaders, b.b.payroll, b.b.item, b.EmployeeDetails.PublicId, b.EmployeeDetails.Name!));

        var contractorPayrollRows = payrolls
            .SelectMany(payroll => payroll.ContractorPayments, (payroll, payment) => new { payroll, payment })
            .Select(b => new { b, b.payment.ContractorDetails })
            .Select(b => ConstructContractorPaymentRow(b.b.payroll, b.b.payment, b.ContractorDetails.PublicId, b.ContractorDetails.Name!));

        // Employees from every payroll precede all contractors, so rows are grouped by worker kind
        // rather than by payroll.
        return employeePayrollRows.Concat(contractorPayrollRows);
    }

    /// <summary>
    /// Gross is the sum of the item's earnings, while Net is copied from NetPay rather than
    /// derived. The dynamic cell lists are built from the same header sequences used for the header
    /// line.
    /// </summary>
    private static PayrollDetailsPaymentRow ConstructEmployeePaymentRow(
        IEnumerable<EarningHeader> earningHeaders,
        IEnumerable<BenefitHeader> benefitHeaders,
        IEnumerable<DeductionHeader> deductionHeaders,
        IEnumerable<TaxHeader> taxHeaders,
        CheckPayroll payroll,
        CheckPayrollItem item,
        Guid? employeePId,
        string employeeName
    ) => new()
    {
        PayrollId = payroll.Id,
        WorkerId = employeePId.ToString()!,
        WorkerName = employeeName,
        PayrollType = payroll.Type.Description(),
        PaymentMethod = item.PaymentMethod.Description(),
        CheckNumber = item.PaperCheckNumber,
        PeriodStart = payroll.PeriodStart?.ToString("yyyy-MM-dd"),
        PeriodEnd = payroll.PeriodEnd?.ToString("yyyy-MM-dd"),
        Payday = payroll.Payday?.ToString("yyyy-MM-dd"),
        Net = item.NetPay.ToString(),
        Gross = item.Earnings.Sum(x => x.Amount).ToString(),
        Reimbursement = item.Reimbursements.Sum(x => x.Amount).ToString(),
        EarningCells = ConstructEarnings(earningHeaders, item.Earnings),
        BenefitCells = ConstructBenefits(benefitHeaders, item.Benefits),
        DeductionCells = ConstructDeductions(deductionHeaders, item.Deductions),
        TaxCells = ConstructTaxes(taxHeaders, item.Taxes)
    };

    /// <summary>
    /// Net treats a missing amount or reimbursement as zero. For example, Amount 500 and
    /// Reimbursement 25 give Net "525", Gross "500" and Reimbursement "25". Gross and Reimbursement
    /// stay null when their source is null. No earning, benefit, deduction or tax cells are set.
    /// </summary>
    private static PayrollDetailsPaymentRow ConstructContractorPaymentRow(CheckPayroll payroll, CheckContractorPayment payment, Guid? contractorPId, string contractorName) => new()
    {
        PayrollId = payroll.Id,
        WorkerId = contractorPId.ToString()!,
        WorkerName = contractorName,
        PayrollType = payroll.Type.Description(),
        PaymentMethod = payment.PaymentMethod.Description(),
        CheckNumber = payment.PaperCheckNumber,
        PeriodStart = payroll.PeriodStart?.ToString("yyyy-MM-dd"),
        PeriodEnd = payroll.PeriodEnd?.ToString("yyyy-MM-dd"),
        Payday = payroll.Payday?.ToString("yyyy-MM-dd"),
        Net = ((payment.Amount ?? 0) + (payment.Reimbursement ?? 0)).ToString(),
        Gross = payment.Amount?.ToString(),
        Reimbursement = payment.Reimbursement?.ToString()
    };

    /// <summary>
    /// A header with a Code matches earnings with that code whatever their type. A header without a
    /// Code matches only earnings of its Type that also have no code. So a Regular earning carrying
    /// code X counts under X's column, not under the plain Regular one.
    /// </summary>
    private static List<string> ConstructEarnings(IEnumerable<EarningHeader> earningHeaders, IEnumerable<CheckEarning> earnings)
    {
        List<string> earningCells = [];
        foreach (var earningHeader in earningHeaders)
        {
            earningCells.Add(earnings
                .Where(x => earningHeader.Code == null
                    ? (x.Type == earningHeader.Type && x.EarningCode == null)
                    : x.EarningCode == earningHeader.Code
                )
                .Sum(x => x.Amount)
                ?.ToString()!);
        }
        return earningCells;
    }

    private static List<string> ConstructBenefits(IEnumerable<BenefitHeader> benefitHeaders, IEnumerable<CheckPayrollItemBenefit> benefits)
    {
        List<string> benefitCells = [];
        foreach (var benefitHeader in benefitHeaders)
        {
            // Benefits are matched by Description, so several benefits sharing a description are
            // summed into one pair of cells. A null contribution counts as zero.
            benefitCells.Add(benefits
                .Where(x => x.Description == benefitHeader.Description)
                .Sum(x => x.CompanyContribution ?? 0)
                .ToString());
            benefitCells.Add(benefits
                .Where(x => x.Description == benefitHeader.Description)
                .Sum(x => x.EmployeeContribution ?? 0)
                .ToString());
        }
        return benefitCells;
    }

    private static List<string> ConstructDeductions(IEnumerable<DeductionHeader> deductionHeaders, IEnumerable<CheckPayrollItemDeduction> deductions)
    {
        List<string> deductionCells = [];
        foreach (var deductionHeader in deductionHeaders)
        {
            // Deductions are matched by Description, so duplicates with the same description add
            // together into one cell.
            deductionCells.Add(deductions
                .Where(x => x.Description == deductionHeader.Description)
                .Sum(x => x.Amount)
                .ToString());
        }
        return deductionCells;
    }

    private static List<string> ConstructTaxes(IEnumerable<TaxHeader> taxHeaders, IEnumerable<CheckTax> taxes)
    {
        List<string> taxCells = [];
        foreach (var taxHeader in taxHeaders)
        {
            // A tax must match both the tax id and the payer. The same tax paid by employee and by
            // employer therefore lands in separate columns.
            taxCells.Add(taxes
                .Where(x => x.Tax == taxHeader.Id && x.Payer == taxHeader.Payer)
                .Sum(x => x.Amount)
                .ToString());
        }
        return taxCells;
    }
}
