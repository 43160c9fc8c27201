/*
 * Holds one month of payroll totals as preformatted strings and renders them as a single
 * comma-separated line of eleven cells.
 */
namespace PRIVETEC.Shared.Payroll.Reports.Rows;

public class MonthlyPayrollRow {
    public string Month { get; set; }
    public string TotalLiabilities { get; set; }
    public string EmployeeGross { get; set; }
    public string EmployeeNet { get; set; }
    public string ContractorGross { get; set; }
    public string ContractorNet { get; set; }
    public string BenefitsEmployee { get; set; }
    public string BenefitsCompany { get; set; }
    public string Deductions { get; set; }
    public string TaxesEmployee { get; set; }
    public string TaxesCompany { get; set; }

    /// <summary>
    /// The column order differs from the property order: company benefits and company taxes come
    /// before the employee ones, so header rows must follow this order.
    /// </summary>
    public List<string> Cells => [
        Month,
        TotalLiabilities,
        EmployeeGross,
        EmployeeNet,
        ContractorGross,
        ContractorNet,
        BenefitsCompany,
        BenefitsEmployee,
        Deductions,
        TaxesCompany,
        TaxesEmployee
    ];

    /// <summary>
    /// Joins the cells with commas, writing each value as it is.
    /// </summary>
    public string GetRowString() {
        return string.Join(",", Cells);
    }
}
