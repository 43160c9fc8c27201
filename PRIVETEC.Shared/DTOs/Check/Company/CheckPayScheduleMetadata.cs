using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Company;

/// <summary>
/// The metadata the portal keeps on a pay schedule at the payroll provider: whether the schedule
/// is active (UpdatePayScheduleActiveStatusRequest changes it).
/// </summary>
public class CheckPayScheduleMetadata
{
    [JsonPropertyName("active")]
    public bool Active { get; set; } = true;
}
