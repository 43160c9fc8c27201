/*
 * Reads one payroll warning's code and reason, plus deduction fields that compare the actual
 * amount against the expected amount. Missing amount keys read as 0.
 */
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Payroll;

public class CheckWarning
{
    [JsonPropertyName("code")]
    public string? Code { get; set; }
    [JsonPropertyName("reason")]
    public string? Reason { get; set; }


    [JsonPropertyName("deduction_type")]
    public string? Type { get; set; }
    [JsonPropertyName("deduction")]
    public string? Deduction { get; set; }
    [JsonPropertyName("actual_deduction_amount")]
    public decimal ActualAmount { get; set; }
    [JsonPropertyName("expected_deduction_amount")]
    public decimal ExpectedAmount { get; set; }
}
