/*
 * Holds payroll summary figures read from JSON: a totals object plus lists of earning totals by
 * type, employee and company taxes, employee and company benefits, and post-tax deductions. The
 * constructor sets every list to empty, so a key missing from the JSON leaves an empty list that
 * can be iterated without a null check. A key sent as JSON null still replaces that list with
 * null. CheckPayrollSummaryRecord adds an employee id, giving the same shape for one employee's
 * figures.
 */
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Earnings;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Payroll;

public class CheckPayrollSummary
{
    public CheckPayrollSummary()
    {
        EarningTotals = [];
        EmployeeTaxes = [];
        CompanyTaxes = [];
        EmployeeBenefits = [];
        CompanyBenefits = [];
        Deductions = [];
    }

    /// <summary>
    /// Totals gets no default, so it stays null when the key is absent.
    /// </summary>
    [JsonPropertyName("totals")]
    public SummaryTotals? Totals { get; set; }
    [JsonPropertyName("earning_totals")]
    public List<SummaryEarningTotal>? EarningTotals { get; set; }
    [JsonPropertyName("employee_taxes")]
    public List<SummaryTax>? EmployeeTaxes { get; set; }
    [JsonPropertyName("company_taxes")]
    public List<SummaryTax>? CompanyTaxes { get; set; }
    [JsonPropertyName("employee_benefits")]
    public List<SummaryBenefit>? EmployeeBenefits { get; set; }
    [JsonPropertyName("company_benefits")]
    public List<SummaryBenefit>? CompanyBenefits { get; set; }
    [JsonPropertyName("post_tax_deductions")]
    public List<SummaryDeduction>? Deductions { get; set; }

    /// <summary>
    /// Every amount is nullable, so a missing key reads as null, which stays distinct from an
    /// explicit 0.
    /// </summary>
    public class SummaryTotals
    {
        [JsonPropertyName("employee_net")]
        public decimal? NetPay { get; set; }
        [JsonPropertyName("employee_gross")]
        public decimal? GrossPay { get; set; }
        [JsonPropertyName("employee_reimbursements")]
        public decimal? Reimbursements { get; set; }
        [JsonPropertyName("employee_taxes")]
        public decimal? EmployeeTaxes { get; set; }
        [JsonPropertyName("company_taxes")]
        public decimal? CompanyTaxes { get; set; }
        [JsonPropertyName("company_benefits")]
        public decimal? CompanyBenefits { get; set; }
        [JsonPropertyName("employee_benefits")]
        public decimal? EmployeeBenefits { get; set; }
        [JsonPropertyName("post_tax_deductions")]
        public decimal? Deductions { get; set; }
    }

    /// <summary>
    /// Hours are a double while amounts are decimal, so the two need converting before they are
    /// mixed in arithmetic.
    /// </summary>
    public class SummaryEarningTotal
    {
        [JsonPropertyName("type")]
        public CheckEarningType? Type { get; set; }
        [JsonPropertyName("amount")]
        public decimal? Amount { get; set; }
        [JsonPropertyName("hours")]
        public double? Hours { get; set; }
    }

    /// <summary>
    /// Taxes carry only a description and amount, with no type to group them by.
    /// </summary>
    public class SummaryTax
    {
        [JsonPropertyName("description")]
        public string? Description { get; set; }
        [JsonPropertyName("amount")]
        public decimal? Amount { get; set; }
    }

    public class SummaryBenefit
    {
        [JsonPropertyName("type")]
        public CheckBenefitType? Type { get; set; }
        [JsonPropertyName("description")]
        public string? Description { get; set; }
        [JsonPropertyName("amount")]
        public decimal? Amount { get; set; }
    }

    public class SummaryDeduction
    {
        [JsonPropertyName("type")]
        public CheckDeductionType? Type { get; set; }
        [JsonPropertyName("description")]
        public string? Description { get; set; }
        [JsonPropertyName("amount")]
        public decimal? Amount { get; set; }
    }
}

/// <summary>
/// Calling base() runs the list initialization, so per-employee records also start with empty
/// lists.
/// </summary>
public class CheckPayrollSummaryRecord : CheckPayrollSummary
{
    public CheckPayrollSummaryRecord() : base()
    {
    }
    [JsonPropertyName("employee")]
    public string? EmployeeId { get; set; }
}
