using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

/// <summary>
/// This enum is for PAGIBIG documentary verifier, it represents who is the one who verified the documents.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum DocumentaryVerifier
{
    /// <summary>
    /// The EnumMember value, not the member name, is the JSON text read and written through
    /// JsonStringEnumMemberConverter; renaming it changes stored and sent data.
    /// </summary>
    [EnumMember(Value = "SALES_TEAM")]
    [Description("Sales Team")]
    SalesTeam,
    /// <summary>
    /// No explicit numbers, so reordering members shifts their underlying integer values.
    /// </summary>
    [EnumMember(Value = "CUSTOMER")]
    [Description("Customer")]
    Customer,
    [EnumMember(Value = "NOT_VERIFIED")]
    [Description("Not Verified")]
    NotVerified
}
