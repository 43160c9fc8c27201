/*
 * Maps each equipment offering to the product code that JSON carries through EnumMember, with a
 * Description holding its catalogue-style label. The member name, wire code and label are three
 * separate strings and can differ, as with IngenicoDesk3500, which travels as D3500.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI
{
    /// <summary>
    /// Enum for Equipment type.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumMemberConverter))]
    public enum EquipmentItemCode
    {
        [EnumMember(Value = "CNVNG")]
        [System.ComponentModel.Description("Converge")]
        Converge,
        [EnumMember(Value = "CVNGT")]
        [System.ComponentModel.Description("Converge Next Gen")]
        ConvergeNextGen,
        [EnumMember(Value = "D3500")]
        [System.ComponentModel.Description("ING D350US (TETRA DESK 3500)")]
        IngenicoDesk3500,
        [EnumMember(Value = "TC001")]
        [System.ComponentModel.Description("Talech Starter Software")]
        TalechStarter,
        [EnumMember(Value = "P61V2")]
        [System.ComponentModel.Description("Poynt V2 Terminal")]
        PoyntV2Term,
        /// <summary>
        /// Unlike the other members, whose wire strings are short codes, AuthorizeNet is written
        /// and read as the longer literal string shown, which must match exactly.
        /// </summary>
        [EnumMember(Value = "authorizeExistingFakeSku")]
        [System.ComponentModel.Description("Authorize.Net")]
        AuthorizeNet,
        [EnumMember(Value = "POYTC")]
        [System.ComponentModel.Description("Poynt C")]
        POYTC,
        [EnumMember(Value = "M500U")]
        [System.ComponentModel.Description("ING M500US (Tetra Move 5000 Terminal)")]
        M500U,
        [EnumMember(Value = "AT250")]
        [System.ComponentModel.Description("ATT 250 DIRECT SIM CARD (replacement or additional card)")]
        AT250,
        [EnumMember(Value = "M5500")]
        [System.ComponentModel.Description("Moby 5500")]
        M5500,
        /// <summary>
        /// N910 is the last member, with underlying value 10 by position, and its wire code is four
        /// characters long where the others have five.
        /// </summary>
        [EnumMember(Value = "N910")]
        [System.ComponentModel.Description("Newland Smart Terminal")]
        N910,
    }
}
