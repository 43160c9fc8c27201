using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

/// <summary>
/// Legal ownership of the business; LimitedCompany makes BusinessInfo.TaxClassType required.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum OwnershipType
{
    [EnumMember(Value = "LIMITED_COMPANY")]
    [Description("Limited Company")]
    LimitedCompany,
}
