/*
 * Lists 22 job titles numbered 0 to 21, each with an uppercase JSON wire name from EnumMember and
 * a display label from Description; the attached converter makes JSON use the wire names.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

/// <summary>
/// Numbers are explicit, so reordering members leaves stored integers unchanged, but renaming a
/// wire name changes what JSON text maps to each member.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum TitleType {
    /// <summary>
    /// As value 0, AccountingManager is what an uninitialized TitleType field holds, so an unset
    /// title and this title look the same unless the field is nullable.
    /// </summary>
    [EnumMember(Value = "ACCOUNTING_MANAGER")]
    [Description("Accounting Manager")]
    AccountingManager = 0,

    [EnumMember(Value = "AUTHORIZED_SIGNER")]
    [Description("Authorized Signer")]
    AuthorizedSigner = 1,

    [EnumMember(Value = "CONTROLLER")]
    [Description("Controller")]
    Controller = 2,

    [EnumMember(Value = "CHIEF_EXECUTIVE_OFFICER")]
    [Description("Chief Executive Officer")]
    ChiefExecutiveOfficer = 3,

    [EnumMember(Value = "CHIEF_FINANCIAL_OFFICER")]
    [Description("Chief Financial Officer")]
    ChiefFinancialOfficer = 4,

    [EnumMember(Value = "CHIEF_OPERATING_OFFICER")]
    [Description("Chief Operating Officer")]
    ChiefOperatingOfficer = 5,

    [EnumMember(Value = "CHAIRMAN")]
    [Description("Chairman")]
    Chairman = 6,

    [EnumMember(Value = "COSIGNER")]
    [Description("Cosigner")]
    Cosigner = 7,

    [EnumMember(Value = "DIRECTOR")]
    [Description("Director")]
    Director = 8,

    [EnumMember(Value = "GENERAL_MANAGER")]
    [Description("General Manager")]
    GeneralManager = 9,

    [EnumMember(Value = "GENERAL_PARTNER")]
    [Description("General Partner")]
    GeneralPartner = 10,

    [EnumMember(Value = "GUARANTOR")]
    [Description("Guarantor")]
    Guarantor = 11,

    [EnumMember(Value = "MANAGING_MEMBER")]
    [Description("Managing Member")]
    ManagingMember = 12,

    [EnumMember(Value = "OFFICER")]
    [Description("Officer")]
    Officer = 13,

    [EnumMember(Value = "PROPRIETOR_OR_OWNER")]
    [Description("Proprietor or Owner")]
    ProprietorOrOwner = 14,

    [EnumMember(Value = "PRESIDENT")]
    [Description("President")]
    President = 15,

    [EnumMember(Value = "PARTNER_OR_PRINCIPAL")]
    [Description("Partner or Principal")]
    PartnerOrPrincipal = 16,

    [EnumMember(Value = "SECRETARY")]
    [Description("Secretary")]
    Secretary = 17,

    [EnumMember(Value = "TREASURER")]
    [Description("Treasurer")]
    Treasurer = 18,

    [EnumMember(Value = "TRUSTEE")]
    [Description("Trustee")]
    Trustee = 19,

    [EnumMember(Value = "VICE_PRESIDENT")]
    [Description("Vice President")]
    VicePresident = 20,

    /// <summary>
    /// Other closes the list at 21; a member added after it needs a comma after Other and its own
    /// explicit number, such as 22.
    /// </summary>
    [EnumMember(Value = "OTHER")]
    [Description("Other")]
    Other = 21
}
