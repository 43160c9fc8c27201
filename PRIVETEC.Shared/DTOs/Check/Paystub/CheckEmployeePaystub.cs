/*
 * Models an employee paystub: the shared paystub header plus the employee, itemized earnings,
 * reimbursements, taxes and benefit contributions each split into employee and company sides,
 * post-tax deductions, a totals summary and time-off balances. Each line type is a small nested
 * class mapped to snake_case JSON, with current and year-to-date amounts side by side. Monetary
 * values are decimal while hour counts are double. The constructor pre-fills the employee and
 * every list, so readers can iterate without null checks when the JSON omits a section.
 */
using PRIVETEC.Shared.DTOs.Check.Employee;
using PRIVETEC.Shared.Enums.Check;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Paystub
{
    public class CheckEmployeePaystub : CheckPaystub
    {
        /// <summary>
        /// Summary and TimeOffBalance are not created here, so they stay null unless the JSON
        /// supplies them.
        /// </summary>
        public CheckEmployeePaystub()
        {
            Employee = new CheckEmployee();

            Earnings = new List<PaystubEarning>();
            Reimbursements = new List<PaystubReimbursement>();
            EmployeeTaxes = new List<PaystubTax>();
            CompanyTaxes = new List<PaystubTax>();
            EmployeeBenefits = new List<PaystubBenefit>();
            CompanyBenefits = new List<PaystubBenefit>();
            Deductions = new List<PaystubDeduction>();
        }

        [JsonPropertyName("employee")] public CheckEmployee Employee { get; set; }
        [JsonPropertyName("earnings")] public List<PaystubEarning> Earnings { get; set; }
        [JsonPropertyName("reimbursements")] public List<PaystubReimbursement> Reimbursements { get; set; }
        /// <summary>
        /// Both tax lists share PaystubTax; which side paid is known only from the list a line sits
        /// in.
        /// </summary>
        [JsonPropertyName("employee_taxes")] public List<PaystubTax> EmployeeTaxes { get; set; }
        [JsonPropertyName("company_taxes")] public List<PaystubTax> CompanyTaxes { get; set; }
        /// <summary>
        /// Employee and company benefit contributions likewise share PaystubBenefit and are told
        /// apart by list.
        /// </summary>
        [JsonPropertyName("employee_benefit_contributions")] public List<PaystubBenefit> EmployeeBenefits { get; set; }
        [JsonPropertyName("company_benefit_contributions")] public List<PaystubBenefit> CompanyBenefits { get; set; }
        [JsonPropertyName("post_tax_deductions")] public List<PaystubDeduction> Deductions { get; set; }
        [JsonPropertyName("summary")] public PaystubSummary Summary { get; set; }
        [JsonPropertyName("time_off_balance")] public PaystubTimeOffBalance TimeOffBalance { get; set; }
        [JsonPropertyName("total_hours")] public double? TotalHours { get; set; }

        /// <summary>
        /// One earning line; it carries both a code and an earning_code field as separate strings,
        /// and a rate alongside current and year-to-date amounts and hours.
        /// </summary>
        public class PaystubEarning
        {
            [JsonPropertyName("type")] public string? Type { get; set; }
            [JsonPropertyName("code")] public string? Code { get; set; }
            [JsonPropertyName("earning_code")] public string? EarningCode { get; set; }
            [JsonPropertyName("amount")] public decimal? Amount { get; set; }
            [JsonPropertyName("amount_ytd")] public decimal? AmountYTD { get; set; }
            [JsonPropertyName("hours")] public double? Hours { get; set; }
            [JsonPropertyName("hours_ytd")] public double? HoursYTD { get; set; }
            [JsonPropertyName("description")] public string? Description { get; set; }
            [JsonPropertyName("rate")] public decimal? Rate { get; set; }
        }
        /// <summary>
        /// Reimbursement lines carry a code and description but no hours or rate.
        /// </summary>
        public class PaystubReimbursement
        {
            [JsonPropertyName("code")] public string? Code { get; set; }
            [JsonPropertyName("amount")] public decimal? Amount { get; set; }
            [JsonPropertyName("amount_ytd")] public decimal? AmountYTD { get; set; }
            [JsonPropertyName("description")] public string? Description { get; set; }
        }
        /// <summary>
        /// Tax lines have no type or code field, only amounts and a description.
        /// </summary>
        public class PaystubTax
        {
            [JsonPropertyName("amount")] public decimal? Amount { get; set; }
            [JsonPropertyName("amount_ytd")] public decimal? AmountYTD { get; set; }
            [JsonPropertyName("description")] public string? Description { get; set; }
        }
        public class PaystubBenefit
        {
            /// <summary>
            /// The JSON key is "benefit" but the property is named Type and reads into the
            /// CheckBenefitType enum.
            /// </summary>
            [JsonPropertyName("benefit")] public CheckBenefitType? Type { get; set; }
            [JsonPropertyName("amount")] public decimal? Amount { get; set; }
            [JsonPropertyName("amount_ytd")] public decimal? AmountYTD { get; set; }
            [JsonPropertyName("description")] public string? Description { get; set; }
        }
        public class PaystubDeduction
        {
            /// <summary>
            /// Deduction type is an enum, while the calculation method stays free text.
            /// </summary>
            [JsonPropertyName("type")] public CheckDeductionType? Type { get; set; }
            [JsonPropertyName("amount")] public decimal? Amount { get; set; }
            [JsonPropertyName("amount_ytd")] public decimal? AmountYTD { get; set; }
            [JsonPropertyName("calculation_method")] public string? CalculationMethod { get; set; }
            [JsonPropertyName("description")] public string? Description { get; set; }
        }
        /// <summary>
        /// Totals per category, each with a year-to-date partner, ending with net pay; nothing here
        /// recomputes them from the line lists.
        /// </summary>
        public class PaystubSummary
        {
            [JsonPropertyName("earnings")] public decimal? Earnings { get; set; }
            [JsonPropertyName("earnings_ytd")] public decimal? EarningsYTD { get; set; }
            [JsonPropertyName("reimbursements")] public decimal? Reimbursements { get; set; }
            [JsonPropertyName("reimbursements_ytd")] public decimal? ReimbursementsYTD { get; set; }
            [JsonPropertyName("employee_taxes")] public decimal? EmployeeTaxes { get; set; }
            [JsonPropertyName("employee_taxes_ytd")] public decimal? EmployeeTaxesYTD { get; set; }
            [JsonPropertyName("company_taxes")] public decimal? CompanyTaxes { get; set; }
            [JsonPropertyName("company_taxes_ytd")] public decimal? CompanyTaxesYTD { get; set; }
            [JsonPropertyName("employee_benefit_contributions")] public decimal? EmployeeBenefit { get; set; }
            [JsonPropertyName("employee_benefit_contributions_ytd")] public decimal? EmployeeBenefitYTD { get; set; }
            [JsonPropertyName("company_benefit_contributions")] public decimal? CompanyBenefit { get; set; }
            [JsonPropertyName("company_benefit_contributions_ytd")] public decimal? CompanyBenefitYTD { get; set; }
            [JsonPropertyName("post_tax_deductions")] public decimal? Deduction { get; set; }
            [JsonPropertyName("post_tax_deductions_ytd")] public decimal? DeductionYTD { get; set; }
            [JsonPropertyName("net_pay")] public decimal? NetPay { get; set; }
            [JsonPropertyName("net_pay_ytd")] public decimal? NetPayYTD { get; set; }
        }
        /// <summary>
        /// Remaining leave balances in hours, read as double values and null when absent.
        /// </summary>
        public class PaystubTimeOffBalance
        {
            [JsonPropertyName("pto_balance_hours")] public double? PTOBalanceHours { get; set; }
            [JsonPropertyName("sick_balance_hours")] public double? SickBalanceHours { get; set; }
            /// <summary>
            /// Maps state_covid_sick_balance_hours; the shorter property name drops the state
            /// prefix.
            /// </summary>
            [JsonPropertyName("state_covid_sick_balance_hours")] public double? CovidBalanceHours { get; set; }
        }
    }
}
