using PRIVETEC.Shared.Enums.Check;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Employee;

/// <summary>
/// A pay rate of an employee at the payroll provider: an amount per period (hourly or annually).
/// </summary>
public class CheckEarningRate
{
    [JsonPropertyName("amount")]
    public decimal? Amount { get; set; }

    [JsonPropertyName("period")]
    public CheckEarningPeriod? Period { get; set; }
}
