/*
 * Pairs a pay schedule id with a CheckPayScheduleMetadata object for JSON serialization under the
 * names "id" and "metadata"; the parameterless constructor leaves both null.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Requests.PaySchedule;

public class UpdatePayScheduleActiveStatusRequest
{
    public UpdatePayScheduleActiveStatusRequest()
    {
    }

    public UpdatePayScheduleActiveStatusRequest(string payScheduleId, CheckPayScheduleMetadata metadata)
    {
        PayScheduleId = payScheduleId;
        Metadata = metadata;
    }

    [JsonPropertyName("id")] public string PayScheduleId { get; set; }

    [JsonPropertyName("metadata")] public CheckPayScheduleMetadata Metadata { get; set; }
}
