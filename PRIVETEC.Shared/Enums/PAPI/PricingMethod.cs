using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

/// <summary>
/// How a card pricing item is charged; FIXED is the card default and SURCHARGE the debit default (EBoardingInfo.CardPricing).
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum PricingMethod
{
    [EnumMember(Value = "FIXED")]
    [Description("Fixed")]
    FIXED,
    [EnumMember(Value = "SURCHARGE")]
    [Description("Surcharge")]
    SURCHARGE,
}
