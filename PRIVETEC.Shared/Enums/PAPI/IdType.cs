/*
 * Lists kinds of identity document, each sent in JSON as its upper-case EnumMember string and
 * shown through its Description label. Members take positions 0 through 20 in declaration order.
 * The set mixes general kinds such as passports with document types tied to particular countries.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI
{
    [JsonConverter(typeof(JsonStringEnumMemberConverter))]
    public enum IdType
    {
        [EnumMember(Value = "PASSPORT")]
        [System.ComponentModel.Description("Passport")]
        Passport,
        /// <summary>
        /// The member SSN serializes as ID_CARD, not SSN, and reading ID_CARD yields SSN, while its
        /// label reads SSN. Every other member's wire string is its name in upper snake case, so
        /// this is the one place where name, label and wire string don't line up.
        /// </summary>
        [EnumMember(Value = "ID_CARD")]
        [System.ComponentModel.Description("SSN")]
        SSN,
        [EnumMember(Value = "DRIVER_LICENSE")]
        [System.ComponentModel.Description("Driver License")]
        DriverLicense,
        [EnumMember(Value = "SIN")]
        [System.ComponentModel.Description("SIN")]
        SIN,
        [EnumMember(Value = "ITIN")]
        [System.ComponentModel.Description("ITIN")]
        ITIN,
        [EnumMember(Value = "FOREIGN_PASSPORT")]
        [System.ComponentModel.Description("Foreign Passport")]
        ForeignPassport,
        [EnumMember(Value = "RESIDENT_ALIEN_CARD")]
        [System.ComponentModel.Description("Resident Alien Card")]
        ResidentAlienCard,
        [EnumMember(Value = "GOVERNMENT_ISSUED_ID")]
        [System.ComponentModel.Description("Government Issued Id")]
        GovernmentIssuedId,
        /// <summary>
        /// Pesel is at position 8 and travels as PESEL. Adding a member above it would change its
        /// underlying value but not its string.
        /// </summary>
        [EnumMember(Value = "PESEL")]
        [System.ComponentModel.Description("Pesel")]
        Pesel,
        [EnumMember(Value = "ALIEN_PASSPORT")]
        [System.ComponentModel.Description("Alien Passport")]
        AlienPassport,
        [EnumMember(Value = "BANK_CARD")]
        [System.ComponentModel.Description("Bank Card")]
        BankCard,
        [EnumMember(Value = "ELECTRONIC_FOREIGNER_CARD")]
        [System.ComponentModel.Description("Electronic Foreigner Card")]
        ElectronicForeignerCard,
        [EnumMember(Value = "EU_RESIDENCE_CARD_FIVE_YEAR")]
        [System.ComponentModel.Description("EU Residence Card Five Year")]
        EUResidenceCardFiveYear,
        [EnumMember(Value = "KARTA_POBYTU")]
        [System.ComponentModel.Description("Karta Pobytu")]
        KartaPobytu,
        [EnumMember(Value = "FIREARMS_CERTIFICATE")]
        [System.ComponentModel.Description("Firearms Certificate")]
        FirearmsCertificate,
        [EnumMember(Value = "NORTH_IRELAND_ELECTORAL_CARD")]
        [System.ComponentModel.Description("North Ireland Electoral Card")]
        NorthIrelandElectoralCard,
        [EnumMember(Value = "PASSPORT_CARD")]
        [System.ComponentModel.Description("Passport Card")]
        PassportCard,
        [EnumMember(Value = "SPANISH_RESIDENT_CARD")]
        [System.ComponentModel.Description("Spanish Resident Card")]
        SpanishResidentCard,
        [EnumMember(Value = "OTHER_GOVERNMENT_PHOTO_ID")]
        [System.ComponentModel.Description("Other Government Photo Id")]
        OtherGovernmentPhotoId,
        /// <summary>
        /// The wire string here must be kept exactly as written for JSON to round-trip, while the
        /// Description text can change without affecting JSON.
        /// </summary>
        [EnumMember(Value = "OTHER_EFCC_APPROVED_DOCUMENT")]
        [System.ComponentModel.Description("Other EFCCA pproved Document")]
        OtherEFCCApprovedDocument,
        /// <summary>
        /// CanadianPassport is the last member, with value 20. A new member should go after it,
        /// with a comma added here, so that existing values stay stable.
        /// </summary>
        [EnumMember(Value = "CANADIAN_PASSPORT")]
        [System.ComponentModel.Description("Canadian Passport")]
        CanadianPassport
    }
}
