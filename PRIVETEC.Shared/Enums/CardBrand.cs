/*
 * Lists card brands, and each member has three names. The first is the C# member name. The XmlEnum
 * string is the text XmlSerializer writes. The EnumMember string is the text for DataContract
 * serialization and for the JsonStringEnumMemberConverter named on the type. Description holds
 * display text. For every member the XmlEnum and EnumMember strings are equal, so the XML and JSON
 * forms match. Values count from 0, with Visa as the default.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace PRIVETEC.Shared.Enums;

using System.Text.Json.Serialization;
using System.ComponentModel;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CardBrand
{
    [XmlEnum("VISA")]
    [EnumMember(Value = "VISA")]
    [Description("Visa")]
    Visa,
    
    [XmlEnum("VISACORPORATE")]
    [EnumMember(Value = "VISACORPORATE")]
    [Description("Visa Corporate")]
    VisaCorporate,
    
    /// <summary>
    /// Wire codes here are not the member names: Discover is sent as DISC and Mastercard as MC, so
    /// Enum.Parse on incoming codes fails for them.
    /// </summary>
    [XmlEnum("DISC")]
    [EnumMember(Value = "DISC")]
    [Description("Discover")]
    Discover,
    
    [XmlEnum("MC")]
    [EnumMember(Value = "MC")]
    [Description("Mastercard")]
    Mastercard,
    
    [XmlEnum("DC")]
    [EnumMember(Value = "DC")]
    [Description("Diners Club")]
    DinersClub,
    
    [XmlEnum("AMEX")]
    [EnumMember(Value = "AMEX")]
    [Description("American Express")]
    AmericanExpress,
    
    [XmlEnum("JCB")]
    [EnumMember(Value = "JCB")]
    [Description("JCB")]
    JCB,
    
    [XmlEnum("ELECTRONICGIFTCARD")]
    [EnumMember(Value = "ELECTRONICGIFTCARD")]
    [Description("Electronic Gift Card")]
    ElectronicGiftCard,
    
    [XmlEnum("FOREIGNCURRENCYCARDS")]
    [EnumMember(Value = "FOREIGNCURRENCYCARDS")]
    [Description("Foreign Currency Cards")]
    ForeignCurrencyCards,
    
    /// <summary>
    /// UnionPayContact uses the short code UP, while the contactless member spells out
    /// UNIONPAYCONTACTLESS in full.
    /// </summary>
    [XmlEnum("UP")]
    [EnumMember(Value = "UP")]
    [Description("Union Pay (Contact)")]
    UnionPayContact,
    
    [XmlEnum("UNIONPAYCONTACTLESS")]
    [EnumMember(Value = "UNIONPAYCONTACTLESS")]
    [Description("Union Pay (Contactless)")]
    UnionPayContactless
}
