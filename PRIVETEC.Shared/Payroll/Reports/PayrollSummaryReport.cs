/*
 * Turns a set of payrolls into one CSV payroll summary with a row per employee and per contractor.
 * ToCsvString gets the earning, benefit, deduction and tax column lists from
 * ReportHeaderUtilities. It passes those same lists to GetPaymentRows, so each row's cells line up
 * with the header row. Employee rows total each employee's payroll items across all payrolls, and
 * contractor rows total their payments. Each row gets the reporting period spanned by the whole
 * set of payrolls.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.Payroll.Earnings;
using PRIVETEC.Shared.Payroll.Reports.Headers;
using PRIVETEC.Shared.Payroll.Reports.Rows;

namespace PRIVETEC.Shared.Payroll.Reports;

///<summary>
/// A static class holding methods to create a Payroll Summary Report.
///</summary>
public static class PayrollSummaryReport
{
    /// <summary>
    /// Creates a CSV string containing the Payroll Summary Report.
    /// </summary>
    public static string ToCsvString(IEnumerable<CheckPayroll> payrolls, IEnumerable<EarningCodeDto> earningCodes)
    {
        // These four lists feed both the header row and every row's cells, so each list is built
        // once here and passed down unchanged.
        var earningHeaders = ReportHeaderUtilities.GetEarningHeaders(payrolls, earningCodes);
        var benefitHeaders = ReportHeaderUtilities.GetBenefitsHeaders(payrolls);
        var deductionHeaders = ReportHeaderUtilities.GetDeductionHeaders(payrolls);
        var taxHeaders = ReportHeaderUtilities.GetTaxHeaders(payrolls);

        // Column order here must stay aligned with the cell order written by GetRowString. Values
        // containing a comma, quote or line break are quoted so later columns stay aligned.
        var csvHeader = new List<string> { "Worker Id", "Name", "Period Start", "Period End", "Net", "Gross", "Reimbursement" }
            .Concat(earningHeaders.Select(x => x.Description))
            .Concat(benefitHeaders.SelectMany(x => new[] { x.Description + " (ER)", x.Description + " (EE)" }))
            .Concat(deductionHeaders.Select(x => x.Description))
            .Concat(taxHeaders.Select(x => x.Description));

        var paymentRows = GetPaymentRows(earningHeaders, benefitHeaders, deductionHeaders, taxHeaders, payrolls);

        var csvHeaderString = string.Join(",", csvHeader.Select(EscapeCsv));
        var bodyRows = paymentRows.Select(x => x.GetRowString());
        // Rows are joined with bare line feeds and no trailing newline. The deferred row queries
        // are only enumerated when string.Join walks bodyRows.
        return csvHeaderString + "\n" + string.Join("\n", bodyRows);
    }

    /// <summary>
    /// Builds all rows lazily: employees grouped by EmployeeId come first, then contractors grouped
    /// by ContractorId. Each group keeps the order in which its ids first appear across the
    /// payrolls.
    /// </summary>
    private static IEnumerable<PayrollSummaryPaymentRow> GetPaymentRows(IEnumerable<EarningHeader> earningHeaders, IEnumerable<BenefitHeader> benefitHeaders, IEnumerable<DeductionHeader> deductionHeaders, IEnumerable<TaxHeader> taxHeaders, IEnumerable<CheckPayroll> payrolls)
    {
        // At least one payroll is needed, otherwise this lookup fails. For example, payrolls
        // running Jan 1–15 and Jan 16–31 give a start of Jan 1 from the earliest-starting payroll.
        var periodStart = payrolls
            .MinBy(x => x.PeriodStart)!.PeriodStart;

        // The end comes from the payroll with the latest PeriodStart, not the largest PeriodEnd.
        // With the example above, that is Jan 31.
        var periodEnd = payrolls
            .MaxBy(x => x.PeriodStart)!.PeriodEnd;

        var payments = payrolls
            .SelectMany(x => x.ContractorPayments);

        var items = payrolls
            .SelectMany(x => x.Items);

        // Each Select wraps the previous anonymous object in a new one named b, so the number of
        // b's in a path marks how many steps back a value was added. Every employee's Where
        // re-filters the full item list. Net is the sum of NetPay over the employee's items, and
        // gross is the sum of all their earning amounts. The name and id come from the first
        // item's EmployeeDetails.
        var employeePayments = items.Select(x => x.EmployeeId)
            .Distinct()
            .Select(employeeId => new
            {
                employeeId,
                employeeItems = items.Where(x => x.EmployeeId == employeeId)
            })
            .Select(b => new
            {
                b,
                employee = b.employeeItems.FirstOrDefault()?.EmployeeDetails
            })
            .Select(b => new
            {
                b,
                reimbursements = b.b.employeeItems.SelectMany(x => x.Reimbursements)
            })
            .Select(b => new
            {
                b,
                earnings = b.b.b.employeeItems.SelectMany(x => x.Earnings)
            })
            .Select(b => new
            {
                b,
                benefits = b.b.b.b.employeeItems.SelectMany(x => x.Benefits)
            })
            .Select(b => new
            {
                b,
                deductions = b.b.b.b.b.employeeItems.SelectMany(x => x.Deductions)
            })
            .Select(b => new
            {
                b,
                taxes = b.b.b.b.b.b.employeeItems.SelectMany(x => x.Taxes)
            })
            .Select(b => new
            {
                b,
                net = b.b.b.b.b.b.b.employeeItems.Sum(x => x.NetPay) ?? 0
            })
            .Select(b => new
            {
                b,
                gross = b.b.b.b.b.earnings.Sum(x => x.Amount) ?? 0
            })
            .Select(b => ConstructEmployeePaymentRow(
                earningHeaders,
                benefitHeaders,
                deductionHeaders,
                taxHeaders,
                b.b.b.b.b.b.b.reimbursements,
                b.b.b.b.b.b.earnings,
                b.b.b.b.b.benefits,
                b.b.b.b.deductions,
                b.b.b.taxes,
                b.b.b.b.b.b.b.b.employee!.PublicId,
                b.b.b.b.b.b.b.b.employee!.Name,
                periodStart,
                periodEnd,
                b.b.net,
                b.gross));

        // Contractors are grouped the same way. Their payments go to the row builder whole, and
        // identity comes from the first payment's ContractorDetails.
        var contractorPayments = payments.Select(x => x.ContractorId)
            .Distinct()
            .Select(contractorId => new
            {
                contractorId,
                contractorItems = payments.Where(x => x.ContractorId == contractorId),
            })
            .Select(b => new
            {
                b,
                contractor = b.contractorItems.FirstOrDefault()?.ContractorDetails
            })
            .Select(b => ConstructContractorPaymentRow(
                b.b.contractorItems,
                b.contractor!.PublicId,
                b.contractor!.Name,
                periodStart,
                periodEnd));

        // Concat keeps every employee row ahead of every contractor row.
        return employeePayments.Concat(contractorPayments);
    }

    private static PayrollSummaryPaymentRow ConstructEmployeePaymentRow(
        IEnumerable<EarningHeader> earningHeaders,
        IEnumerable<BenefitHeader> benefitHeaders,
        IEnumerable<DeductionHeader> deductionHeaders,
        IEnumerable<TaxHeader> taxHeaders,
        IEnumerable<CheckReimbursement> reimbursements,
        IEnumerable<CheckEarning> earnings,
        IEnumerable<CheckPayrollItemBenefit> benefits,
        IEnumerable<CheckPayrollItemDeduction> deductions,
        IEnumerable<CheckTax> taxes,
        Guid? employeePId,
        string employeeName,
        DateTime? periodStart,
        DateTime? periodEnd,
        decimal net,
        decimal gross)
    {
        // Dates use the yyyy-MM-dd format, and a null period bound leaves that cell null. The
        // reimbursement total is summed here from the employee's reimbursements; gross and net
        // were worked out by the caller.
        return new PayrollSummaryPaymentRow
        {
            WorkerId = employeePId.ToString(),
            WorkerName = employeeName,
            PeriodStart = periodStart?.ToString("yyyy-MM-dd"),
            PeriodEnd = periodEnd?.ToString("yyyy-MM-dd"),
            EarningCells = ConstructEarnings(earningHeaders, earnings),
            BenefitCells = ConstructBenefits(benefitHeaders, benefits),
            DeductionCells = ConstructDeductions(deductionHeaders, deductions),
            TaxCells = ConstructTaxes(taxHeaders, taxes),
            Net = net.ToString(),
            Gross = gross.ToString(),
            Reimbursement = reimbursements.Sum(x => x.Amount).ToString(),
        };
    }

    private static PayrollSummaryPaymentRow ConstructContractorPaymentRow(
        IEnumerable<CheckContractorPayment> payments,
        Guid? contractorPId,
        string contractorName,
        DateTime? periodStart,
        DateTime? periodEnd)
    {
        // Only the fixed columns are set here. For payments of Amount 100 with Reimbursement 20
        // and Amount 50 with Reimbursement 0, Gross is 150, Reimbursement is 20 and Net is 170.
        return new PayrollSummaryPaymentRow
        {
            WorkerId = contractorPId.ToString(),
            WorkerName = contractorName,
            PeriodStart = periodStart?.ToString("yyyy-MM-dd"),
            PeriodEnd = periodEnd?.ToString("yyyy-MM-dd"),
            Net = payments.Sum(x => x.Amount + x.Reimbursement).ToString(),
            Gross = payments.Sum(x => x.Amount).ToString(),
            Reimbursement = payments.Sum(x => x.Reimbursement).ToString(),
        };
    }

    private static List<string?> ConstructEarnings(IEnumerable<EarningHeader> earningHeaders, IEnumerable<CheckEarning> earnings)
    {
        var earningsCells = new List<string?>();
        foreach (var earningHeader in earningHeaders)
        {
            // A header with a Code matches earnings with that EarningCode. A header without one
            // matches earnings of its Type that have no EarningCode, so coded earnings of the same
            // type stay out of that column.
            earningsCells.Add(earnings.Where(x => earningHeader.Code is null
                    ? x.Type == earningHeader.Type && x.EarningCode is null
                    : x.EarningCode == earningHeader.Code)
                .Sum(x => x.Amount)?.ToString());
        }
        return earningsCells;
    }

    private static List<string?> ConstructBenefits(IEnumerable<BenefitHeader> benefitHeaders, IEnumerable<CheckPayrollItemBenefit> benefits)
    {
        var benefitCells = new List<string?>();
        foreach (var benefitHeader in benefitHeaders)
        {
            // Two cells per header, employer share first and then employee share, to match the
            // "(ER)" and "(EE)" header pair. A missing contribution counts as 0, and a header no
            // benefit matches gives "0".
            benefitCells.Add(benefits.Where(x => x.Description == benefitHeader.Description)
                .Sum(x => x.CompanyContribution ?? 0).ToString());
            benefitCells.Add(benefits.Where(x => x.Description == benefitHeader.Description)
                .Sum(x => x.EmployeeContribution ?? 0).ToString());
        }
        return benefitCells;
    }

    private static List<string?> ConstructDeductions(IEnumerable<DeductionHeader> deductionHeaders, IEnumerable<CheckPayrollItemDeduction> deductions)
    {
        var deductionCells = new List<string?>();
        foreach (var deductionHeader in deductionHeaders)
        {
            // Deductions are matched to columns only by exact Description equality, and the
            // amounts of every matching deduction are added together.
            deductionCells.Add(deductions.Where(x => x.Description == deductionHeader.Description)
                .Sum(x => x.Amount).ToString());
        }
        return deductionCells;
    }

    /// <summary>
    /// Quotes a CSV cell holding a comma, quote or line break, doubling its quotes; the other
    /// payroll reports and their rows quote their cells with it too.
    /// </summary>
    internal static string? EscapeCsv(string? value)
    {
        // Null and text without a comma, quote or line break pass through unchanged. For example,
        // say "hi", ok becomes "say ""hi"", ok" with the whole value wrapped in quotes.
        if (value is null || (!value.Contains(',') && !value.Contains('"') && !value.Contains('\n') && !value.Contains('\r')))
        {
            return value;
        }
        return "\"" + value.Replace("\"", "\"\"") + "\"";
    }

    private static List<string?> ConstructTaxes(IEnumerable<TaxHeader> taxHeaders, IEnumerable<CheckTax> taxes)
    {
        var taxCells = new List<string?>();
        foreach (var taxHeader in taxHeaders)
        {
            // A tax needs both the header's Id and its Payer to match. The same tax paid by two
            // different payers therefore lands in two separate columns.
            taxCells.Add(taxes.Where(x => x.Tax == taxHeader.Id && x.Payer == taxHeader.Payer)
                .Sum(x => x.Amount).ToString());
        }
        return taxCells;
    }
}
