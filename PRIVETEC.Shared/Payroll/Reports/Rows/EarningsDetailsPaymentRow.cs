namespace PRIVETEC.Shared.Payroll.Reports.Rows;

public class EarningsDetailsPaymentRow {
    public string PayrollId { get; set; }
    public string WorkerId { get; set; }
    public string WorkerName { get; set; }
    public string PeriodStart { get; set; }
    public string PeriodEnd { get; set; }
    public string Payday { get; set; }
    public string Workplace { get; set; }
    public string WorkplaceAddress { get; set; }
    public string Rate { get; set; }
    public string Gross { get; set; }

    public List<string> InfoCells => [
        PayrollId,
        WorkerId,
        WorkerName,
        PeriodStart,
        PeriodEnd,
        Payday,
        Workplace,
        WorkplaceAddress,
        Rate,
        Gross
    ];

    public List<string> HourCells { get; set; } = [];
    public List<string> EarningCells { get; set; } = [];

    /// <summary>
    /// Cell order is fixed info, then hours, then earnings; the header row must list its columns in
    /// the same order or values shift under the wrong titles.
    /// </summary>
    public IEnumerable<string> Cells => InfoCells.Concat(HourCells).Concat(EarningCells);
    /// <summary>
    /// Cells are joined with commas; a value holding a comma, quote or line break is quoted so it
    /// stays in one column.
    /// </summary>
    public string GetRowString() {
        return string.Join(",", Cells.Select(PayrollSummaryReport.EscapeCsv));
    }
}
