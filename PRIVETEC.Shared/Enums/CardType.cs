/*
 * Payment instrument kinds, serialized the same way as CardBrand: XmlEnum and EnumMember hold the
 * same upper-case wire string, and Description holds display text.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace PRIVETEC.Shared.Enums;

using System.Text.Json.Serialization;
using System.ComponentModel;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CardType
{
    [XmlEnum("CREDITCARD")]
    [EnumMember(Value = "CREDITCARD")]
    [Description("Credit Card")]
    CreditCard,
    
    [XmlEnum("DEBITCARD")]
    [EnumMember(Value = "DEBITCARD")]
    [Description("Debit Card")]
    DebitCard,
    
    [XmlEnum("FOODSTAMP")]
    [EnumMember(Value = "FOODSTAMP")]
    [Description("Foodstamp")]
    Foodstamp,
    
    [XmlEnum("CASHBENEFIT")]
    [EnumMember(Value = "CASHBENEFIT")]
    [Description("Cash Benefit")]
    CashBenefit,
    
    /// <summary>
    /// ECheck is ELECTRONICCHECK on the wire and eCheck on display, so this member's three names
    /// all differ.
    /// </summary>
    [XmlEnum("ELECTRONICCHECK")]
    [EnumMember(Value = "ELECTRONICCHECK")]
    [Description("eCheck")]
    ECheck,
    
    [XmlEnum("GIFTCARD")]
    [EnumMember(Value = "GIFTCARD")]
    [Description("Giftcard")]
    Giftcard,
    
    [XmlEnum("LOYALTY")]
    [EnumMember(Value = "LOYALTY")]
    [Description("Loyalty")]
    Loyalty,
    
    /// <summary>
    /// Cash is value 7, the last; CreditCard, at 0, is default(CardType).
    /// </summary>
    [XmlEnum("CASH")]
    [EnumMember(Value = "CASH")]
    [Description("Cash")]
    Cash
}
