/*
 * One payment line in a payroll details CSV: twelve fixed descriptive cells followed by
 * caller-filled earning, benefit, deduction and tax groups. Cells chains the groups in that order.
 * GetRowString escapes each value through PayrollSummaryReport.EscapeCsv before joining.
 */
namespace PRIVETEC.Shared.Payroll.Reports.Rows;

public class PayrollDetailsPaymentRow {
    public string PayrollId { get; set; }
    public string WorkerId { get; set; }
    public string WorkerName { get; set; }
    public string PayrollType { get; set; }
    public string PaymentMethod { get; set; }
    public string CheckNumber { get; set; }
    public string PeriodStart { get; set; }
    public string PeriodEnd { get; set; }
    public string Payday { get; set; }
    public string Net { get; set; }
    public string Gross { get; set; }
    public string Reimbursement { get; set; }

    /// <summary>
    /// Builds a new list on each read, in the fixed column order shown.
    /// </summary>
    public List<string> InfoCells => [
        PayrollId,
        WorkerId,
        WorkerName,
        PayrollType,
        PaymentMethod,
        CheckNumber,
        PeriodStart,
        PeriodEnd,
        Payday,
        Net,
        Gross,
        Reimbursement
    ];

    /// <summary>
    /// These lists start empty and are filled by the caller. Each group follows directly after the
    /// previous one, so with 2 earning cells the first benefit cell lands in column 15 (12 + 2 +
    /// 1).
    /// </summary>
    public List<string> EarningCells { get; set; } = [];
    public List<string> BenefitCells { get; set; } = [];
    public List<string> DeductionCells { get; set; } = [];
    public List<string> TaxCells { get; set; } = [];

    /// <summary>
    /// Evaluated lazily, so it reflects the lists as they are when enumerated.
    /// </summary>
    public IEnumerable<string> Cells =>
        InfoCells.Concat(EarningCells).Concat(BenefitCells).Concat(DeductionCells).Concat(TaxCells);
    /// <summary>
    /// Values holding a comma, quote or line break are quoted, so the column count stays fixed.
    /// </summary>
    public string GetRowString() {
        return string.Join(",", Cells.Select(PayrollSummaryReport.EscapeCsv));
    }
}
