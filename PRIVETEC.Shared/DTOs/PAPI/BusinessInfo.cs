/*
 * Models a business's identity: legal and DBA names, tax id, MCC, ownership, countries, languages,
 * addresses and legal verification. Each field carries DataAnnotations limits or RequiredIf rules.
 * Both constructors run Init, which presets United States countries, English languages, no owner
 * exemption, NoPlates true, and empty address and verification objects. The two-argument
 * constructor then also copies each name into its extended counterpart. AdditionalAddresses,
 * Verifications and LegalVerification are the nested pieces that Init creates.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Enums.PAPI;
using PRIVETEC.Shared.JsonConverters;
using PRIVETEC.Shared.Validators;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class BusinessInfo
    {
        public BusinessInfo()
        {
            Init();
        }

        /// <summary>
        /// The same value goes into both the short and the extended field. A legal name of 60
        /// characters therefore fits LegalNameExtended (255) but fails MaxLength(50) on LegalName,
        /// and a DBA name over 32 characters fails in the same way.
        /// </summary>
        public BusinessInfo(string legalName, string dbaName)
        {
            Init();
            LegalName = legalName;
            DbaName = dbaName;
            LegalNameExtended = legalName;
            DbaNameExtended = dbaName;
        }

        /// <summary>
        /// Init must run before any caller-supplied values are set, because it overwrites the
        /// defaults it owns; the two-argument constructor assigns the names only after calling it.
        /// </summary>
        private void Init()
        {
            CountryOfOrigin = ElavonCountry.UnitedStates;
            CountryOfPrimaryOperation = ElavonCountry.UnitedStates;
            CommunicationLanguage = Language.English;
            PosLanguage = Language.English;
            OwnerExemptionType = Enums.PAPI.OwnerExemptionType.NONE;
            NoPlates = true;
            BusinessAddress = new PapiAddress();
            AdditionalAddresses = new AdditionalAddresses();
            Verifications = new Verifications();
        }

        [Required]
        [MaxLength(50)]
        public string LegalName { get; set; }
        
        [Required]
        [MaxLength(255)]
        public string LegalNameExtended { get; set; }

        [Required]
        [MaxLength(32)]
        public string DbaName { get; set; }
        
        [Required]
        [MaxLength(255)]
        public string DbaNameExtended { get; set; }

        [Required]
        public string TaxID { get; set; }
        
        [Required]
        public bool NoPlates { get; set; }

        [Required]
        public string ProductDescription { get; set; }

        [Required]
        public MCCCode? MccCode { get; set; }

        [Required]
        public string EstablishmentYear { get; set; }
        
        [Required]
        [JsonConverter(typeof(JsonNullableIntStringConverter))]
        public int? CurrentOwnershipYears { get; set; }
        
        [Required]
        [JsonConverter(typeof(JsonNullableIntStringConverter))]
        public int? CurrentOwnershipMonths { get; set; }
        
        [Required]
        public OwnershipType? OwnershipType { get; set; }

        /// <summary>
        /// Written to JSON only when not null. It is marked RequiredIf against OwnershipType being
        /// LimitedCompany, so other ownership types may leave it unset.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [RequiredIf("OwnershipType", Enums.PAPI.OwnershipType.LimitedCompany)]
        public TaxClassType? TaxClassType { get; set; }
        
        [Required]
        public ElavonCountry? CountryOfOrigin { get; set; }
        
        [Required]
        public ElavonCountry? CountryOfPrimaryOperation { get; set; }
        
        [Required]
        public OwnerExemptionType? OwnerExemptionType { get; set; }
        
        [Required]
        public Language CommunicationLanguage { get; set; }
        
        [Required]
        public Language PosLanguage { get; set; }
        
        [Required]
        public PapiAddress BusinessAddress { get; set; }
        
        [Required]
        public AdditionalAddresses AdditionalAddresses { get; set; }
        
        [Required]
        public Verifications Verifications { get; set; }
    }

    public class AdditionalAddresses
    {
        /// <summary>
        /// Only Legal and Shipping are created here, which matches their Required marks. Business,
        /// Mailing, Principal, Previous and Statement stay null until assigned.
        /// </summary>
        public AdditionalAddresses()
        {
            Legal = new PapiAddress();
            Shipping = new PapiAddress();
        }

        [Required]
        [JsonPropertyName("LEGAL")]
        public PapiAddress Legal { get; set; }
        
        [Required]
        [JsonPropertyName("SHIPPING")]
        public PapiAddress Shipping { get; set; }
        
        [JsonPropertyName("BUSINESS")]
        public PapiAddress Business { get; set; }
        
        [JsonPropertyName("MAILING")]
        public PapiAddress Mailing { get; set; }
        
        [JsonPropertyName("PRINCIPAL")]
        public PapiAddress Principal { get; set; }
        
        [JsonPropertyName("PREVIOUS")]
        public PapiAddress Previous { get; set; }
        
        [JsonPropertyName("STATEMENT")]
        public PapiAddress Statement { get; set; }
    }

    public class Verifications
    {
        public Verifications()
        {
            Legal = new LegalVerification();
        }

        [Required]
        [JsonPropertyName("LEGAL")]
        public LegalVerification Legal { get; set; }
    }

    public class LegalVerification
    {
        /// <summary>
        /// Documentary defaults to false. Every identity-document field below is marked RequiredIf
        /// keyed to Documentary being true.
        /// </summary>
        public LegalVerification()
        {
            Documentary = false;
        }
        
        [Required]
        public bool Documentary { get; set; }
        
        [RequiredIf("Documentary", true)]
        public string IdNumber { get; set; }
        
        [RequiredIf("Documentary", true)]
        public Date IssueDate { get; set; }
        
        [RequiredIf("Documentary", true)]
        public Date ExpiryDate { get; set; }
        
        [RequiredIf("Documentary", true)]
        public ElavonState? IssuingState { get; set; }
        
        [RequiredIf("Documentary", true)]
        public ElavonCountry? IssuingCountry { get; set; }
        
        [RequiredIf("Documentary", true)]
        public BusinessDocumentType? DocumentType { get; set; }
    }
}
