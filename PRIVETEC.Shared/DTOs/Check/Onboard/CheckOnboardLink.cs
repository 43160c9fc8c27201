/*
 * Holds a single url for onboarding, null when the JSON lacks it.
 */
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Onboard;

public class CheckOnboardLink
{
    [JsonPropertyName("url")]
    public string? Url { get; set; }
}
