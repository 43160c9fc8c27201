/*
 * Classifies the kind of premises a location occupies, sent in JSON as upper-case EnumMember
 * strings, with a Description label for display.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI
{
    [JsonConverter(typeof(JsonStringEnumMemberConverter))]
    public enum LocationType
    {
        [EnumMember(Value = "SHOPPING_CENTRE")]
        [System.ComponentModel.Description("Shopping Centre")]
        ShoppingCentre,
        [EnumMember(Value = "OFFICE_BUILDING")]
        [System.ComponentModel.Description("Office Building")]
        OfficeBuilding,
        /// <summary>
        /// The member is spelled EndustrialEstate in C# but travels as INDUSTRIAL_ESTATE, so
        /// searching JSON text and searching code need different spellings.
        /// </summary>
        [EnumMember(Value = "INDUSTRIAL_ESTATE")]
        [System.ComponentModel.Description("Industrial Estate")]
        EndustrialEstate,
        /// <summary>
        /// SEPERATE_BUILDING is matched exactly as spelled, so changing it alters what is sent and
        /// what is accepted.
        /// </summary>
        [EnumMember(Value = "SEPERATE_BUILDING")]
        [System.ComponentModel.Description("Seperate Building")]
        SeperateBuilding,
        [EnumMember(Value = "RETAIL")]
        [System.ComponentModel.Description("Retail")]
        Retail,
        [EnumMember(Value = "KIOSK")]
        [System.ComponentModel.Description("Kiosk")]
        Kiosk,
        [EnumMember(Value = "HOME")]
        [System.ComponentModel.Description("Home")]
        Home,
        [EnumMember(Value = "OTHER")]
        [System.ComponentModel.Description("Other")]
        Other
    }
}
