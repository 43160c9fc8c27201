/*
 * Holds the fixed values used when building a PAPI e-boarding application: referrer, partner and
 * profile identifiers, pricing and statement settings, signing redirects, and defaults grouped
 * into nested classes for the vendor representative, equipment, bank funding, business info, card
 * pricing and statements. Every member except DEFAULT_AUTOSETTLE_TIME is const, so other
 * assemblies copy the value in at their own build.
 */
using PRIVETEC.Shared.Enums.PAPI;

namespace PRIVETEC.Shared.Consts.PAPI;

public static class EBoardingInfo
{
    public const string REFERRER_CHANNEL = "Direct";
    public const string PARTNER_NAME = "PAYCOMPANY";
    public const string PROFILE_NAME = "DB_USA_PAYCOMPANY1";
    public const string REFERRER_NAME = "PAPI_USA_PAYCOMPANY";
    public const string CLIENT_ID = "YOUR_ELAVON_CLIENT_ID";
    public const string SHORT_NAME = "MSNEWFIN";
    public const string PARENT_ENTITY = "45065";
    public const string CLIENT_GROUP_NUMBER = "17";
    public const string SALES_REP_CODE = "62762";
    public const string AUTHENTICATE_PRICING_PROGRAM = "47777";
    /// <summary>
    /// Numeric codes are kept as strings, so leading zeros such as those in this value survive
    /// where an integer would drop them.
    /// </summary>
    public const string MONETARY_PRICING_PROGRAM = "00225";
    public const string CLEAR_AND_SIMPLE_TYPE = "C&S1123";
    public const string ELAVON_GARRIDEX_SUPPORT_EMAIL = "support+elavon@paycompany.example";
    public const string SIGNER_ID = "Signer1";
    /// <summary>
    /// The three signing redirect constants hold the same value but are separate, so each can be
    /// changed alone.
    /// </summary>
    public const string SIGNING_COMPLETE_URL = "https://business.paycompany.example";
    public const string SIGNING_DECLINE_URL = "https://business.paycompany.example";
    public const string SIGNING_EXPIRED_URL = "https://business.paycompany.example";

    public const bool SELF_BOARDED = true;

    public const ElavonCountry DEFAULT_COUNTRY = ElavonCountry.UnitedStates;
    public const Language DEFAULT_LANGUAGE = Language.English;
    public const Currency DEFAULT_CURRENCY = Currency.USD;
    public const SignedType DEFAULT_SIGNED_TYPE = SignedType.Electronic;
    public const DocumentaryVerifier DEFAULT_VERIFIER = DocumentaryVerifier.NotVerified;
    public const string DEFAULT_IMAGE_TYPE_CODE = "APPLI";

    /// <summary>
    /// Inside EBoardingInfo the simple name VendorInfo binds to this nested class, hiding the
    /// top-level PRIVETEC.Shared.Consts.PAPI.VendorInfo; reach that one by its full name.
    /// </summary>
    public static class VendorInfo
    {
        public const string REP_FIRST_NAME = "Jordan";
        public const string REP_LAST_NAME = "Ellis";
        /// <summary>
        /// Built at compile time from the two name constants with one space between them.
        /// </summary>
        public const string REP_NAME = $"{REP_FIRST_NAME} {REP_LAST_NAME}";
        public const string REP_EMAIL = "jordan@paycompany.example";
        public const string REP_PHONE_AREA = "555";
        public const string REP_PHONE_NUMBER = "0100100";
        /// <summary>
        /// Holds the same text as SALES_REP_CODE; the two are independent, so an edit to one does
        /// not carry to the other.
        /// </summary>
        public const string REP_SALES_CODE = "62762";
    }

    public static class EquipmentInfo
    {
        public const TrainingType DEFAULT_TRAINING = TrainingType.Training;
        public const Network DEFAULT_NETWORK = Network.Elavon;
        public const SecurityLevel SECURITY_LEVEL = SecurityLevel.SafeT;
        public const ConnectionType CONNECTION_TYPE = ConnectionType.STANDARD_IP;
        public const CloseMethod CLOSE_METHOD = CloseMethod.Quick;
        public const CaptureMethod CAPTURE_METHOD = CaptureMethod.Host;
        public const DeployType DEPLOY_TYPE = DeployType.DEPLOY;
        public const PurchaseType DEFAULT_PURCHASE_TYPE = PurchaseType.Purchase;
        public const int DEFAULT_QUANTITY = 1;
        /// <summary>
        /// Static rather than const because TimeSpan cannot be const; it holds 17:30:00 and, not
        /// being readonly, any code can reassign it for every reader in the process.
        /// </summary>
        public static TimeSpan DEFAULT_AUTOSETTLE_TIME = new TimeSpan(17, 30, 0);
        public const decimal EQUIPMENT_PRICE = 0M;
    }

    public static class BankAccount
    {
        public const FundingMethod FUNDING_METHOD = FundingMethod.Gross;
        public const FundingType TAPE_ID = FundingType.NextDay;
    }

    public static class BusinessInfo
    {
        public const OwnerExemptionType DEFAULT_OWNER_EXEMPTION_TYPE = OwnerExemptionType.NONE;
        public const bool NO_PLATES = true;
    }

    public static class CardPricing
    {
        public const PricingMethod DEFAULT_METHOD = PricingMethod.FIXED;
        public const PricingMethod DEFAULT_METHOD_DEBIT = PricingMethod.SURCHARGE;
        public const AuthorizationMethod DEFAULT_AUTH_METHOD = AuthorizationMethod.None;
        public const decimal AUTH_FEE = 0M;
        public const decimal DISCOUNT_RATE = 0M;
        public const decimal DISCOUNT_PER_ITEM = 0M;
        public const bool PINLESS_SETUP = false;
    }

    public static class Statement
    {
        public const StatementType DEFAULT_TYPE = StatementType.SURCHARGE_TIERED;

        public const MediaType DEFAULT_MEDIA = MediaType.DYNAMIC_MERCHANT_REPORTING;
    }
}
