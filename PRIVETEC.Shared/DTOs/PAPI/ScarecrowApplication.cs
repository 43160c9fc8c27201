/*
 * Root object of a PAPI merchant application, gathering contact, principal, business, financial,
 * banking, equipment, pricing, fee, site-survey and statement sections. The constructor presets
 * the fixed identifiers and program codes and creates each section with its own defaults. It also
 * seeds the fee list with one monthly WMF fee. Additional shareholders are kept in a separate
 * list, edited through AddShareholder and RemoveShareholder.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Enums.PAPI;
using NodaTime;

namespace PRIVETEC.Shared.DTOs.PAPI;

public class ScarecrowApplication
{
    public ScarecrowApplication()
    {
        // Builds 17 digits from the UTC clock: year, month, day, hour on a 24-hour clock, minute,
        // second and millisecond. Two instances made within the same millisecond get equal ids.
        UniqueId = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff");
        // Uses the local clock while UniqueId uses UTC, so near midnight the signed date can
        // differ from the date inside UniqueId.
        SignedDate = new(DateOnly.FromDateTime(DateTime.Now));
        ShortName = "MSNEWFIN";
        Country = ElavonCountry.UnitedStates;
        SignedType = Enums.PAPI.SignedType.Electronic;
        SelfBoardedExternal = true;
        MonetaryPricingProgram = "00225";
        AuthenticatePricingProgram = "47777";
        ClientId = "YOUR_CLIENT_ID";
        ParentEntity = "45065";
        ReferrerName = "YOUR_REFERRER_NAME";
        SalesRepCode = "62762";
        ClientGroupNumber = "17";
        Contact = new();
        // Contact is a plain Person whose email is set here. Its Ids and DOB stay null.
        Contact.ContactInfo.EmailAddress = "support+elavon@vendor.example";
        Principal = new();
        AdditionalShareholders = new List<Principal>();
        BusinessInfo = new BusinessInfo();
        FinancialInfo = new FinancialInfo();
        BankAccounts = new BankAccounts();
        EquipmentInfo = new EquipmentInfo();
        CardPricing = new CardPricing();
        Fees = new List<Fee>();
        SiteSurvey = new SiteSurvey();
        BillingStatement = new Statement();
        // One Fee entry is present from the start, and no method here adds more.
        Fees.Add(new Fee(FeeType.WMF, 1, 0, FeeFrequency.Monthly));
    }

    [Required] 
    public string UniqueId { get; set; }

    [Required]
    public ElavonCountry? Country { get; set; }

    [Required]
    public SignedType? SignedType { get; set; }

    [Required]
    public Date SignedDate { get; set; }

    [Required]
    public string ShortName { get; set; }

    [Required]
    public string ParentEntity { get; set; }

    [Required]
    public string ClientId { get; set; }

    [Required]
    public string ReferrerName { get; set; }

    [Required]
    public string ClientGroupNumber { get; set; }

    [Required]
    public bool SelfBoardedExternal { get; set; }

    [Required]
    public string SalesRepCode { get; set; }

    [Required]
    public string MonetaryPricingProgram { get; set; }

    [Required]
    public string AuthenticatePricingProgram { get; set; }

    [Required]
    public Person Contact { get; set; }

    [Required]
    public BusinessInfo BusinessInfo { get; set; }

    [Required]
    public FinancialInfo FinancialInfo { get; set; }

    [Required]
    public BankAccounts BankAccounts { get; set; }

    [Required]
    public EquipmentInfo EquipmentInfo { get; set; }

    [Required]
    public CardPricing CardPricing { get; set; }

    [Required]
    public List<Fee> Fees { get; set; }

    [Required]
    public SiteSurvey SiteSurvey { get; set; }

    [Required]
    public Statement BillingStatement { get; set; }

    [Required]
    public Principal Principal { get; set; }

    public List<Principal>? AdditionalShareholders { get; set; }

    /// <summary>
    /// Appends a Principal built by its constructor, so each new shareholder starts with the same
    /// defaults and single SSN Id as the main principal.
    /// </summary>
    public void AddShareholder()
    {
        AdditionalShareholders.Add(new ());
    }

    /// <summary>
    /// Removes the first list entry that Equals shareholder and ignores the bool result, so a
    /// shareholder not in the list is skipped without error.
    /// </summary>
    public void RemoveShareholder(Principal shareholder)
    {
        AdditionalShareholders.Remove(shareholder);
    }
}
