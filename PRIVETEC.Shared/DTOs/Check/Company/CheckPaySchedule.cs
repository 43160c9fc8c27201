/*
 * Holds a pay schedule as the payroll provider's JSON carries it: snake_case names, dates through
 * JsonCheckDateConverter, and a second payday omitted from the output when unset.
 */
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.JsonConverters;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Company;

/// <summary>
/// Pay schedule in the payroll provider's shape; CheckPayScheduleValidator holds its rules.
/// </summary>
public class CheckPaySchedule
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }

    [JsonPropertyName("company")]
    public string? Company { get; set; }

    [JsonPropertyName("name")]
    public string? Name { get; set; }

    /// <summary>
    /// The frequency is nullable like the dates, so a partly filled schedule can be held before it
    /// is complete.
    /// </summary>
    [JsonPropertyName("pay_frequency")]
    public CheckPayFrequency? PayFrequency { get; set; }

    [JsonPropertyName("first_period_end")]
    [JsonConverter(typeof(JsonCheckDateConverter))]
    public DateTime? FirstPeriodEnd { get; set; }

    [JsonPropertyName("first_payday")]
    [JsonConverter(typeof(JsonCheckDateConverter))]
    public DateTime? FirstPayday { get; set; }

    /// <summary>
    /// Only semimonthly schedules use a second payday.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    [JsonPropertyName("second_payday")]
    [JsonConverter(typeof(JsonCheckDateConverter))]
    public DateTime? SecondPayday { get; set; }

    /// <summary>
    /// Defaults to true, so a schedule built in code, or read from JSON that lacks "active", counts
    /// as active.
    /// </summary>
    [JsonPropertyName("active")]
    public bool Active { get; set; } = true;
}
