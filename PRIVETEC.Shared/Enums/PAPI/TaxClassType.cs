/*
 * Lists three tax classes, each with a JSON wire name from EnumMember and a display label from
 * Description, at fixed numbers 0 to 2.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum TaxClassType {
    [EnumMember(Value = "CORPORATION")]
    [Description("Corporation")]
    Corporation = 0,

    [EnumMember(Value = "DISREGARDED_ENTITY")]
    [Description("Disregarded Entity")]
    DisregardedEntity = 1,

    [EnumMember(Value = "PARTNERSHIP")]
    [Description("Partnership")]
    Partnership = 2,
}
