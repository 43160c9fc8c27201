/*
 * Describes one benefit on a payroll item with its company and employee contribution amounts. Id
 * and Description have no JsonPropertyName, so they bind by their C# names.
 */
using PRIVETEC.Shared.Enums.Check;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Payroll;

public class CheckPayrollItemBenefit
{
    public string? Id { get; set; }
    public string? Description { get; set; }
    [JsonPropertyName("benefit")]
    public CheckBenefitType? Type { get; set; }
    [JsonPropertyName("company_contribution_amount")]
    public decimal? CompanyContribution { get; set; }
    [JsonPropertyName("employee_contribution_amount")]
    public decimal? EmployeeContribution { get; set; }
}
