/*
 * Models one employee's line in a payroll for JSON exchange: the payroll and employee ids, payment
 * and supplemental tax settings, earnings and reimbursements, and result fields such as taxes, net
 * pay and warnings. Every constructor calls Init, so the four lists start empty rather than null.
 * The overloads fill the payroll id and, from either employee type, the payment method and
 * employee id. Copy builds a fresh item that carries only the employee, the settings, and copies
 * of the earnings and reimbursements, ready to attach to another payroll.
 */
using PRIVETEC.Shared.DTOs.Check.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Enums.Check;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Payroll;

public class CheckPayrollItem
{
    public CheckPayrollItem()
    {
        Init();
    }
    public CheckPayrollItem(string payrollId)
    {
        Init();
        this.Payroll = payrollId;
    }
    public CheckPayrollItem(string payrollId, CheckPaymentMethod paymentMethod)
    {
        Init();
        this.Payroll = payrollId;
        this.PaymentMethod = paymentMethod;
    }
    public CheckPayrollItem(string payrollId, CheckEmployee employee)
    {
        Init();
        this.Payroll = payrollId;
        this.PaymentMethod = employee.PaymentMethod;
        this.EmployeeId = employee.Id;
    }

    /// <summary>
    /// EmployeeDto supplies its CheckEmployeeId here, not a local id, because the "employee" key
    /// expects that id.
    /// </summary>
    public CheckPayrollItem(string payrollId, EmployeeDto employee)
    {
        Init();
        this.Payroll = payrollId;
        this.PaymentMethod = employee.PaymentMethod;
        this.EmployeeId = employee.CheckEmployeeId;
    }

    /// <summary>
    /// Earnings and Reimbursements have no initializers, so this is what keeps them from being
    /// null. Benefits and Deductions get an empty list here as well as from their own initializers.
    /// </summary>
    private void Init()
    {
        Earnings = [];
        Reimbursements = [];
        Benefits = [];
        Deductions = [];
    }

    [JsonPropertyName("id")]
    public string? Id { get; set; }
    [JsonPropertyName("payroll")]
    public string? Payroll { get; set; }
    [Required]
    [JsonPropertyName("employee")]
    public string? EmployeeId { get; set; }
    [Required(ErrorMessage = "Payment method is required")]
    [JsonPropertyName("payment_method")]
    public CheckPaymentMethod? PaymentMethod { get; set; } = CheckPaymentMethod.DirectDeposit;
    [Required(ErrorMessage = "Supplemental tax calculation is required")]
    [JsonPropertyName("supplemental_tax_calc_method")]
    public CheckSupplementalTaxCalcMethod? SupplementalTaxCalcMethod { get; set; } = CheckSupplementalTaxCalcMethod.Flat;
    [Required(ErrorMessage = "Earnings are required")]
    [JsonPropertyName("earnings")]
    public List<CheckEarning> Earnings { get; set; }
    [Required(ErrorMessage = "Reimbursements are required")]
    [JsonPropertyName("reimbursements")]
    public List<CheckReimbursement> Reimbursements { get; set; }
    [JsonPropertyName("pto_balance_hours")]
    public double? PTOBalanceHours { get; set; }
    [JsonPropertyName("sick_balance_hours")]
    public double? SickBalanceHours { get; set; }

    [JsonPropertyName("status")]
    public CheckPayrollStatus? Status { get; set; }
    [JsonPropertyName("net_pay")]
    public decimal? NetPay { get; set; }
    [JsonPropertyName("benefits")]
    public List<CheckPayrollItemBenefit>? Benefits { get; set; } = [];
    [JsonPropertyName("post_tax_deductions")]
    public List<CheckPayrollItemDeduction>? Deductions { get; set; } = [];
    [JsonPropertyName("taxes")]
    public List<CheckTax>? Taxes { get; set; }
    [JsonPropertyName("warnings")]
    public List<CheckWarning>? Warnings { get; set; }
    [JsonPropertyName("paper_check_number")]
    public string? PaperCheckNumber { get; set; }

    /// <summary>
    /// With no JsonPropertyName, this is written under its C# name unless a naming policy changes
    /// it, and it is left out while null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public Employee? EmployeeDetails { get; set; }

    public record Employee(Guid? PublicId, string Name, string Email);

    /// <summary>
    /// Id, Payroll, Status, NetPay, Taxes, Warnings, balances and the paper check number stay
    /// unset. Benefits and Deductions are empty through Init. The ?? [] turns a list that was later
    /// set to null into an empty one. The new lists hold each element's Copy result, so adding or
    /// removing entries does not touch the source item.
    /// </summary>
    public CheckPayrollItem Copy()
    {
        return new CheckPayrollItem
        {
            EmployeeId = this.EmployeeId,
            PaymentMethod = this.PaymentMethod,
            SupplementalTaxCalcMethod = this.SupplementalTaxCalcMethod,
            Earnings = this.Earnings?.Select(x => x.Copy()).ToList() ?? [],
            Reimbursements = this.Reimbursements?.Select(x => x.Copy()).ToList() ?? [],
        };
    }
}
