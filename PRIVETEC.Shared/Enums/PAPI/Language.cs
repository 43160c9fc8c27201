/*
 * Lists the supported languages, carried in JSON as short codes that differ in length: en and fr
 * have two letters, spa and ger three.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI
{
    [JsonConverter(typeof(JsonStringEnumMemberConverter))]
    public enum Language
    {
        [EnumMember(Value = "en")]
        English,
        [EnumMember(Value = "fr")]
        French,
        [EnumMember(Value = "spa")]
        Spanish,
        [EnumMember(Value = "ger")]
        German
    }
}
