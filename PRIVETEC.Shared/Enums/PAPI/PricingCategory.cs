using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

/// <summary>
/// Category of a card pricing item (CardPricing.PricingCategory). No value is named by the portal's code; values come from the boarding service.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum PricingCategory
{
}
