/*
 * Lists the kinds of business document, each read and written in JSON through its EnumMember
 * string and shown through its Description label. Each member's name matches its wire string
 * exactly, so the JSON text for a member is its own name. Values follow position, from 0 for
 * CERTIFIED_INCORPORATION_ARTICLES to 38 for ARTICLES_OF_ORGANIZATION. Inserting or reordering
 * members shifts the numbers of all later members but leaves their JSON strings unchanged, and the
 * trailing comma after the last member lets a new one be appended without editing it.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum BusinessDocumentType
{
    /// <summary>
    /// This member is separate from ARTICLES_OF_INCORPORATION and CERTIFICATE_OF_INCORPORATION
    /// further down; each has its own wire string and number.
    /// </summary>
    [Description("Certified Incorporation Articles")]
    [EnumMember (Value = "CERTIFIED_INCORPORATION_ARTICLES")]
    CERTIFIED_INCORPORATION_ARTICLES,
    [Description("Deed of Trust")]
    [EnumMember (Value = "DEED_OF_TRUST")]
    DEED_OF_TRUST,
    [Description("Government Business License")]
    [EnumMember (Value = "GOVERNMENT_BUSINESS_LICENSE")]
    GOVERNMENT_BUSINESS_LICENSE,
    [Description("Signed Operating Agreement")]
    [EnumMember (Value = "SIGNED_OPERATING_AGREEMENT")]
    SIGNED_OPERATING_AGREEMENT,
    [Description("Signed Testamentary Letter")]
    [EnumMember (Value = "SIGNED_TESTAMENTARY_LETTER")]
    SIGNED_TESTAMENTARY_LETTER,
    [Description("Signed Executorship Letter")]
    [EnumMember (Value = "SIGNED_EXECUTORSHIP_LETTER")]
    SIGNED_EXECUTORSHIP_LETTER,
    [Description("Signed Association Articles")]
    [EnumMember (Value = "SIGNED_ASSOCIATION_ARTICLES")]
    SIGNED_ASSOCIATION_ARTICLES,
    /// <summary>
    /// SIGNED_PARTNERSHIP_AGREEMENT and the plural PARTNERSHIP_AGREEMENTS below are separate
    /// members, so data using one wire string will not match the other.
    /// </summary>
    [Description("Signed Partnership Agreement")]
    [EnumMember (Value = "SIGNED_PARTNERSHIP_AGREEMENT")]
    SIGNED_PARTNERSHIP_AGREEMENT,
    [Description("Signed Limited Partnership Agreement")]
    [EnumMember (Value = "SIGNED_LIMITED_PARTNERSHIP_AGREEMENT")]
    SIGNED_LIMITED_PARTNERSHIP_AGREEMENT,
    [Description("Signed Limited Liability Agreement")]
    [EnumMember (Value = "SIGNED_LIMITED_LIABILITY_AGREEMENT")]
    SIGNED_LIMITED_LIABILITY_AGREEMENT,
    /// <summary>
    /// FORM_990 takes the value 10 from its position; the 990 in its name is part of the text, not
    /// its enum value.
    /// </summary>
    [Description("Form 990")]
    [EnumMember (Value = "FORM_990")]
    FORM_990,
    /// <summary>
    /// These four members carry the FOREIGN_ prefix in both name and wire string, and their labels
    /// begin with Foreign.
    /// </summary>
    [Description("Foreign Gov Cert Good Standing")]
    [EnumMember (Value = "FOREIGN_GOV_CERT_GOOD_STANDING")]
    FOREIGN_GOV_CERT_GOOD_STANDING,
    [Description("Foreign Entity Annual Report")]
    [EnumMember (Value = "FOREIGN_ENTITY_ANNUAL_REPORT")]
    FOREIGN_ENTITY_ANNUAL_REPORT,
    [Description("Foreign Entity Cert Org Document")]
    [EnumMember (Value = "FOREIGN_ENTITY_CERT_ORG_DOCUMENT")]
    FOREIGN_ENTITY_CERT_ORG_DOCUMENT,
    [Description("Foreign GOV Business License")]
    [EnumMember (Value = "FOREIGN_GOV_BUSINESS_LICENSE")]
    FOREIGN_GOV_BUSINESS_LICENSE,
    [Description("Federal Certificate of Amalgamation")]
    [EnumMember (Value = "FEDERAL_CERTIFICATE_OF_AMALGAMATION")]
    FEDERAL_CERTIFICATE_OF_AMALGAMATION,
    [Description("Certificate of Status")]
    [EnumMember (Value = "CERTIFICATE_OF_STATUS")]
    CERTIFICATE_OF_STATUS,
    /// <summary>
    /// GOVERNMENT is a member of its own with the bare label Government, separate from the longer
    /// government-document members around it.
    /// </summary>
    [Description("Government")]
    [EnumMember (Value = "GOVERNMENT")]
    GOVERNMENT,
    [Description("Business Name Report")]
    [EnumMember (Value = "BUSINESS_NAME_REPORT")]
    BUSINESS_NAME_REPORT,
    [Description("Corporate Profile Report by Government Sites")]
    [EnumMember (Value = "CORPORATE_PROFILE_REPORT_BY_GOVERNMENT_SITES")]
    CORPORATE_PROFILE_REPORT_BY_GOVERNMENT_SITES,
    [Description("Signed Independent Corporate Annual Audit")]
    [EnumMember (Value = "SIGNED_INDEPENDENT_CORPORATE_ANNUAL_AUDIT")]
    SIGNED_INDEPENDENT_CORPORATE_ANNUAL_AUDIT,
    [Description("Incorporation Documents Filed with Government")]
    [EnumMember (Value = "INCORPORATION_DOCUMENTS_FILED_WITH_GOVERNMENT")]
    INCORPORATION_DOCUMENTS_FILED_WITH_GOVERNMENT,
    [Description("Letter of Notice of Assessment from Government")]
    [EnumMember (Value = "LETTER_OF_NOTICE_OF_ASSESSMENT_FROM_GOVERNMENT")]
    LETTER_OF_NOTICE_OF_ASSESSMENT_FROM_GOVERNMENT,
    [Description("Name Change Documents Filed with Government")]
    [EnumMember (Value = "NAME_CHANGE_DOCUMENTS_FILED_WITH_GOVERNMENT")]
    NAME_CHANGE_DOCUMENTS_FILED_WITH_GOVERNMENT,
    [Description("Partnership Agreements")]
    [EnumMember (Value = "PARTNERSHIP_AGREEMENTS")]
    PARTNERSHIP_AGREEMENTS,
    [Description("Annual Securities Filing")]
    [EnumMember (Value = "ANNUAL_SECURITIES_FILING")]
    ANNUAL_SECURITIES_FILING,
    /// <summary>
    /// ARTICLES_OF_AMENDMENT and ARTICLES_OF_INCORPORATION sit next to each other at values 26 and
    /// 27.
    /// </summary>
    [Description("Articles of Amendment")]
    [EnumMember (Value = "ARTICLES_OF_AMENDMENT")]
    ARTICLES_OF_AMENDMENT,
    [Description("Articles of Incorporation")]
    [EnumMember (Value = "ARTICLES_OF_INCORPORATION")]
    ARTICLES_OF_INCORPORATION,
    [Description("Business Registration")]
    [EnumMember (Value = "BUSINESS_REGISTRATION")]
    BUSINESS_REGISTRATION,
    [Description("Bylaws")]
    [EnumMember (Value = "BYLAWS")]
    BYLAWS,
    [Description("Certificate of Incorporation")]
    [EnumMember (Value = "CERTIFICATE_OF_INCORPORATION")]
    CERTIFICATE_OF_INCORPORATION,
    [Description("Letters Patent")]
    [EnumMember (Value = "LETTERS_PATENT")]
    LETTERS_PATENT,
    [Description("Notice of Change")]
    [EnumMember (Value = "NOTICE_OF_CHANGE")]
    NOTICE_OF_CHANGE,
    [Description("Secretary of State Website")]
    [EnumMember (Value = "SECRETARY_OF_STATE_WEBSITE")]
    SECRETARY_OF_STATE_WEBSITE,
    /// <summary>
    /// The four CRA members, 34 to 37, share that prefix in name, wire string and label.
    /// </summary>
    [Description("CRA Corporation Remittance Voucher")]
    [EnumMember (Value = "CRA_CORPORATION_REMITTANCE_VOUCHER")]
    CRA_CORPORATION_REMITTANCE_VOUCHER,
    [Description("CRA HST Remittance Stub")]
    [EnumMember (Value = "CRA_HST_REMITTANCE_STUB")]
    CRA_HST_REMITTANCE_STUB,
    [Description("CRA Summary of Accounts")]
    [EnumMember (Value = "CRA_SUMMARY_OF_ACCOUNTS")]
    CRA_SUMMARY_OF_ACCOUNTS,
    [Description("CRA Tax Credit Receipt")]
    [EnumMember (Value = "CRA_TAX_CREDIT_RECEIPT")]
    CRA_TAX_CREDIT_RECEIPT,
    /// <summary>
    /// As the last member it has the value 38, so a member added after it takes 39 and renumbers
    /// nothing.
    /// </summary>
    [Description("Articles of Organization")]
    [EnumMember (Value = "ARTICLES_OF_ORGANIZATION")]
    ARTICLES_OF_ORGANIZATION,
}
