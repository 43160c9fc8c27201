/*
 * Maps a payroll's totals from JSON into non-nullable decimals, grouped as employee figures,
 * contractor figures, company taxes and benefits, and liability and cash requirement. A missing
 * key leaves its property at 0, unlike the nullable totals in CheckPayrollSummary.
 */
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Payroll;

public class CheckTotals
{
    [JsonPropertyName("employee_gross")]
    public decimal EmployeeGross { get; set; }
    [JsonPropertyName("employee_reimbursements")]
    public decimal EmployeeReimbursements { get; set; }
    [JsonPropertyName("employee_taxes")]
    public decimal EmployeeTaxes { get; set; }
    [JsonPropertyName("employee_benefits")]
    public decimal EmployeeBenefits { get; set; }
    [JsonPropertyName("post_tax_deductions")]
    public decimal PostTaxDeductions { get; set; }
    [JsonPropertyName("employee_net")]
    public decimal EmployeeNet { get; set; }

    [JsonPropertyName("contractor_gross")]
    public decimal ContractorGross { get; set; }
    [JsonPropertyName("contractor_reimbursements")]
    public decimal ContractorReimbursements { get; set; }
    [JsonPropertyName("contractor_net")]
    public decimal ContractorNet { get; set; }

    [JsonPropertyName("company_taxes")]
    public decimal CompanyTaxes { get; set; }
    [JsonPropertyName("company_benefits")]
    public decimal CompanyBenefits { get; set; }

    [JsonPropertyName("liability")]
    public decimal Liability { get; set; }
    [JsonPropertyName("cash_requirement")]
    public decimal CashRequirement { get; set; }
}
