using PRIVETEC.Shared.JsonConverters;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Company;

/// <summary>
/// One payday of a pay schedule with the pay period it covers and the deadline for approving its
/// payroll.
/// </summary>
public class CheckPayday
{
    [JsonConverter(typeof(JsonCheckDateConverter))]
    [JsonPropertyName("payday")]
    public DateTime Payday { get; set; }

    [JsonConverter(typeof(JsonCheckDateConverter))]
    [JsonPropertyName("period_start")]
    public DateTime PeriodStart { get; set; }

    [JsonConverter(typeof(JsonCheckDateConverter))]
    [JsonPropertyName("period_end")]
    public DateTime PeriodEnd { get; set; }

    /// <summary>
    /// Keeps its time of day; callers that want only the date take .Date.
    /// </summary>
    [JsonPropertyName("approval_deadline")]
    public DateTime ApprovalDeadline { get; set; }
}
