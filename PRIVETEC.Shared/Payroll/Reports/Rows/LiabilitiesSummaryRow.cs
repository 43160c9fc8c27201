namespace PRIVETEC.Shared.Payroll.Reports.Rows;

public class LiabilitiesSummaryRow {
    public string WorkerId { get; set; }
    public string WorkerName { get; set; }
    public string PaydayStart { get; set; }
    public string PaydayEnd { get; set; }
    public string Net { get; set; }
    public string BenefitsEmployee { get; set; }
    public string BenefitsCompany { get; set; }
    public string TaxesEmployee { get; set; }
    public string TaxesCompany { get; set; }

    /// <summary>
    /// Company amounts come before employee amounts here, unlike the property order, so headers
    /// must follow this list and not the declarations.
    /// </summary>
    public List<string> Cells => [
        WorkerId,
        WorkerName,
        PaydayStart,
        PaydayEnd,
        Net,
        BenefitsCompany,
        BenefitsEmployee,
        TaxesCompany,
        TaxesEmployee
    ];

    /// <summary>
    /// Values containing commas, quotes or line breaks are quoted so each stays in its own column.
    /// </summary>
    public string GetRowString() {
        return string.Join(",", Cells.Select(PayrollSummaryReport.EscapeCsv));
    }
}
