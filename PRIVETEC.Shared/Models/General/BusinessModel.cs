/*
 * Describes a business with its payroll and merchant onboarding state, external company link,
 * program categories, and lists of emails, phones and addresses. Both constructors run Init, which
 * marks payroll activated, merchant not activated, both onboarding steps not started and no
 * external company id. The second constructor then records the accountant id. Each Primary...
 * property picks the first list entry flagged as primary.
 */
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Garridex;
using PRIVETEC.Shared.Partner;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Models.General;

public class BusinessModel
{
    public BusinessModel()
    {
        Init();
    }
    public BusinessModel(Guid? accountantPId)
    {
        Init();
        AccountantPId = accountantPId;
    }

    /// <summary>
    /// Status is not set here, so it stays at its enum's default value.
    /// </summary>
    private void Init()
    {
        CheckCompanyId = null;
        PayrollActivated = true;
        MerchantActivated = false;
        CheckOnboardingStep = CheckOnboardingStep.NotStarted;
        MerchantOnboardingStatus = MerchantOnboardingStatus.NotStarted;
    }

    #region General
    public Guid? PublicId { get; set; }

    public Guid? AccountantPId { get; set; }

    public Guid? CorporationPId { get; set; }

    public string TimekeepingCode { get; set; }

    [MaxLength(128)]
    public string CheckCompanyId { get; set; }

    [Required(ErrorMessage = "Legal business name is required")]
    [MaxLength(128, ErrorMessage = "Legal name cannot be more than 128 characters")]
    public string LegalName { get; set; }

    [MaxLength(128, ErrorMessage = "DBA Name cannot be more than 128 characters")]
    public string DBAName { get; set; }

    public BusinessStatus Status { get; set; }

    public string ReferralCode { get; set; }

    public bool PayrollActivated { get; set; }

    public bool MerchantActivated { get; set; }

    public DateTime? DateCreatedUTC { get; set; }

    public DateTime? PayrollOnboardingCompletedDate { get; set; }

    public DateTime? MerchantOnboardingCompletedDate { get; set; }
    
    public CheckOnboardingStep CheckOnboardingStep { get; set; }

    public MerchantOnboardingStatus MerchantOnboardingStatus { get; set; }

    public CheckQuestionnaireModel CheckQuestionnaire { get; set; }

    public TimekeepingSettingsDto TimekeepingSettings { get; set; }

    public PartnerProgramCategory? PayrollProgramCategory { get; set; }

    public PartnerProgramCategory? MerchantProgramCategory { get; set; }

    #region Atributites
    /// <summary>
    /// Excluded from JSON, so its value is lost when the model is serialized and read back.
    /// </summary>
    [JsonIgnore]
    public CheckCompany CompanyDetails { get; set; }
    #endregion

    #endregion

    #region Emails
    /// <summary>
    /// Starts empty rather than null, though a deserializer or caller can still set it to null; the
    /// primary lookup tolerates that.
    /// </summary>
    public List<EmailModel> Emails { get; set; } = new();

    [JsonIgnore]
    public EmailModel PrimaryEmail { get => Emails?.FirstOrDefault(x => x.IsPrimary); }
    #endregion

    #region Phones
    public List<PhoneModel> Phones { get; set; } = new();

    [JsonIgnore]
    public PhoneModel PrimaryPhone { get => Phones?.FirstOrDefault(x => x.IsPrimary); }
    #endregion

    #region Addresses
    public List<AddressModel> Addresses { get; set; } = new();

    [JsonIgnore]
    public AddressModel PrimaryAddress { get => Addresses?.FirstOrDefault(x => x.IsPrimary); }
    #endregion
}
