using PRIVETEC.Shared.Enums.Check;
using System.Globalization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Payroll;

/// <summary>
/// Post-tax deduction on a payroll item; Amount travels as a string.
/// </summary>
public class CheckPayrollItemDeduction
{
    /// <summary>
    /// The deduction id is sent under post_tax_deduction.
    /// </summary>
    [JsonPropertyName("post_tax_deduction")]
    public string? Id { get; set; }
    public CheckDeductionType? Type { get; set; }
    public bool Managed { get; set; }
    public string? Description { get; set; }
    [JsonIgnore]
    public decimal? Amount { get; set; }
    /// <summary>
    /// Text such as "12.50" parses to 12.50m; text that fails to parse, or null, sets Amount to
    /// null instead of throwing. Parsing and formatting use the invariant culture.
    /// </summary>
    [JsonPropertyName("amount")]
    public string? AmountJson
    {
        get { return Amount?.ToString(CultureInfo.InvariantCulture); }
        set { Amount = decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal result) ? result : null; }
    }
}
