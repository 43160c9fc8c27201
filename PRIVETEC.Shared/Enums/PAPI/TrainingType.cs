/*
 * Maps two training states to JSON wire names; Training is 0 by declaration order, so it, not
 * None, is the default value.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum TrainingType {
    [EnumMember(Value = "TRAINING")]
    Training,

    [EnumMember(Value = "NONE")]
    None,
}
