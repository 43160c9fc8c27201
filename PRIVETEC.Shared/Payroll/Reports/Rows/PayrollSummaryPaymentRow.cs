/*
 * One worker's payment line in a payroll summary CSV: seven fixed cells, then the earning,
 * benefit, deduction and tax groups in that order. Each value is escaped through
 * PayrollSummaryReport.EscapeCsv when the row is joined.
 */
namespace PRIVETEC.Shared.Payroll.Reports.Rows;

public class PayrollSummaryPaymentRow {
    public string WorkerId { get; set; }
    public string WorkerName { get; set; }
    public string PeriodStart { get; set; }
    public string PeriodEnd { get; set; }
    public string Net { get; set; }
    public string Gross { get; set; }
    public string Reimbursement { get; set; }

    public List<string> InfoCells => [
        WorkerId,
        WorkerName,
        PeriodStart,
        PeriodEnd,
        Net,
        Gross,
        Reimbursement
    ];

    /// <summary>
    /// These groups are filled by the caller. With 3 earning cells, the first benefit cell falls in
    /// column 11 (7 + 3 + 1).
    /// </summary>
    public List<string> EarningCells { get; set; } = [];
    public List<string> BenefitCells { get; set; } = [];
    public List<string> DeductionCells { get; set; } = [];
    public List<string> TaxCells { get; set; } = [];


    public IEnumerable<string> Cells =>
        InfoCells.Concat(EarningCells).Concat(BenefitCells).Concat(DeductionCells).Concat(TaxCells);
    /// <summary>
    /// Quotes values holding commas, quotes or line breaks, so each value keeps its own column.
    /// </summary>
    public string GetRowString() {
        return string.Join(",", Cells.Select(PayrollSummaryReport.EscapeCsv));
    }
}
