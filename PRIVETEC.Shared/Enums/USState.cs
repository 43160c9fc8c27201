/*
 * Lists 51 jurisdiction codes. For each member the name, the XmlEnum string and the EnumMember
 * string are the same two-letter code, and Description gives the display name. Because the names
 * equal the codes, Enum.Parse<USState>("TX") returns TX; that parse is case-sensitive by default.
 * JSON through the JsonStringEnumMemberConverter named on the type also uses the two-letter code.
 * Values follow declaration order, from AL = 0 to WY = 50.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum USState
{
    /// <summary>
    /// AL is value 0 and so default(USState); an unassigned state reads as Alabama.
    /// </summary>
    [XmlEnum("AL")]
    [EnumMember(Value = "AL")]
    [Description("Alabama")]
    AL,

    [XmlEnum("AK")]
    [EnumMember(Value = "AK")]
    [Description("Alaska")]
    AK,

    /// <summary>
    /// Sorting by value does not follow strict order by code or by name: AK is 1 after AL at 0, and
    /// Arkansas (2) comes before Arizona (3).
    /// </summary>
    [XmlEnum("AR")]
    [EnumMember(Value = "AR")]
    [Description("Arkansas")]
    AR,

    [XmlEnum("AZ")]
    [EnumMember(Value = "AZ")]
    [Description("Arizona")]
    AZ,

    [XmlEnum("CA")]
    [EnumMember(Value = "CA")]
    [Description("California")]
    CA,

    [XmlEnum("CO")]
    [EnumMember(Value = "CO")]
    [Description("Colorado")]
    CO,

    [XmlEnum("CT")]
    [EnumMember(Value = "CT")]
    [Description("Connecticut")]
    CT,

    /// <summary>
    /// The Description of DC is the abbreviation D.C., not a full name, and DC sits between CT (6)
    /// and DE (8) as value 7.
    /// </summary>
    [XmlEnum("DC")]
    [EnumMember(Value = "DC")]
    [Description("D.C.")]
    DC,

    [XmlEnum("DE")]
    [EnumMember(Value = "DE")]
    [Description("Delaware")]
    DE,

    [XmlEnum("FL")]
    [EnumMember(Value = "FL")]
    [Description("Florida")]
    FL,

    [XmlEnum("GA")]
    [EnumMember(Value = "GA")]
    [Description("Georgia")]
    GA,

    [XmlEnum("HI")]
    [EnumMember(Value = "HI")]
    [Description("Hawaii")]
    HI,

    [XmlEnum("IA")]
    [EnumMember(Value = "IA")]
    [Description("Iowa")]
    IA,

    [XmlEnum("ID")]
    [EnumMember(Value = "ID")]
    [Description("Idaho")]
    ID,

    [XmlEnum("IL")]
    [EnumMember(Value = "IL")]
    [Description("Illinois")]
    IL,

    [XmlEnum("IN")]
    [EnumMember(Value = "IN")]
    [Description("Indiana")]
    IN,

    [XmlEnum("KS")]
    [EnumMember(Value = "KS")]
    [Description("Kansas")]
    KS,

    [XmlEnum("KY")]
    [EnumMember(Value = "KY")]
    [Description("Kentucky")]
    KY,

    [XmlEnum("LA")]
    [EnumMember(Value = "LA")]
    [Description("Louisiana")]
    LA,

    [XmlEnum("MA")]
    [EnumMember(Value = "MA")]
    [Description("Massachusetts")]
    MA,

    [XmlEnum("MD")]
    [EnumMember(Value = "MD")]
    [Description("Maryland")]
    MD,

    [XmlEnum("ME")]
    [EnumMember(Value = "ME")]
    [Description("Maine")]
    ME,

    [XmlEnum("MI")]
    [EnumMember(Value = "MI")]
    [Description("Michigan")]
    MI,

    [XmlEnum("MN")]
    [EnumMember(Value = "MN")]
    [Description("Minnesota")]
    MN,

    [XmlEnum("MO")]
    [EnumMember(Value = "MO")]
    [Description("Missouri")]
    MO,

    [XmlEnum("MS")]
    [EnumMember(Value = "MS")]
    [Description("Mississippi")]
    MS,

    [XmlEnum("MT")]
    [EnumMember(Value = "MT")]
    [Description("Montana")]
    MT,

    [XmlEnum("NC")]
    [EnumMember(Value = "NC")]
    [Description("North Carolina")]
    NC,

    [XmlEnum("ND")]
    [EnumMember(Value = "ND")]
    [Description("North Dakota")]
    ND,

    [XmlEnum("NE")]
    [EnumMember(Value = "NE")]
    [Description("Nebraska")]
    NE,

    [XmlEnum("NH")]
    [EnumMember(Value = "NH")]
    [Description("New Hampshire")]
    NH,

    [XmlEnum("NJ")]
    [EnumMember(Value = "NJ")]
    [Description("New Jersey")]
    NJ,

    [XmlEnum("NM")]
    [EnumMember(Value = "NM")]
    [Description("New Mexico")]
    NM,

    [XmlEnum("NV")]
    [EnumMember(Value = "NV")]
    [Description("Nevada")]
    NV,

    [XmlEnum("NY")]
    [EnumMember(Value = "NY")]
    [Description("New York")]
    NY,

    /// <summary>
    /// OK is 35 and OH is 36, so numeric order puts Oklahoma before Ohio; inserting any member
    /// above this point shifts both numbers.
    /// </summary>
    [XmlEnum("OK")]
    [EnumMember(Value = "OK")]
    [Description("Oklahoma")]
    OK,

    [XmlEnum("OH")]
    [EnumMember(Value = "OH")]
    [Description("Ohio")]
    OH,

    [XmlEnum("OR")]
    [EnumMember(Value = "OR")]
    [Description("Oregon")]
    OR,

    [XmlEnum("PA")]
    [EnumMember(Value = "PA")]
    [Description("Pennsylvania")]
    PA,

    [XmlEnum("RI")]
    [EnumMember(Value = "RI")]
    [Description("Rhode Island")]
    RI,

    [XmlEnum("SC")]
    [EnumMember(Value = "SC")]
    [Description("South Carolina")]
    SC,

    [XmlEnum("SD")]
    [EnumMember(Value = "SD")]
    [Description("South Dakota")]
    SD,

    [XmlEnum("TN")]
    [EnumMember(Value = "TN")]
    [Description("Tennessee")]
    TN,

    [XmlEnum("TX")]
    [EnumMember(Value = "TX")]
    [Description("Texas")]
    TX,

    [XmlEnum("UT")]
    [EnumMember(Value = "UT")]
    [Description("Utah")]
    UT,

    [XmlEnum("VA")]
    [EnumMember(Value = "VA")]
    [Description("Virginia")]
    VA,

    [XmlEnum("VT")]
    [EnumMember(Value = "VT")]
    [Description("Vermont")]
    VT,

    [XmlEnum("WA")]
    [EnumMember(Value = "WA")]
    [Description("Washington")]
    WA,

    [XmlEnum("WI")]
    [EnumMember(Value = "WI")]
    [Description("Wisconsin")]
    WI,

    [XmlEnum("WV")]
    [EnumMember(Value = "WV")]
    [Description("West Virginia")]
    WV,

    /// <summary>
    /// WY is the last value, 50; members appended after it leave all earlier values intact.
    /// </summary>
    [XmlEnum("WY")]
    [EnumMember(Value = "WY")]
    [Description("Wyoming")]
    WY
}
