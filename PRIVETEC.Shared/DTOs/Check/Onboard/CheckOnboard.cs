/*
 * Reads an onboarding status and lists of blocking and remaining step names; a list stays null
 * when its key is absent.
 */
using PRIVETEC.Shared.Enums.Check;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Onboard;

public class CheckOnboard
{
    [JsonPropertyName("status")]
    public CheckOnboardStatus Status { get; set; }
    [JsonPropertyName("blocking_steps")]
    public List<string>? BlockingSteps { get; set; }
    [JsonPropertyName("remaining_steps")]
    public List<string>? RemainingSteps { get; set; }
}
