/*
 * Models a business principal together with its documentary, alternate-address and position data
 * for a PAPI application. The Principal constructor creates each nested object and presets the
 * countries, so a fresh instance has no null nested objects. Conditional rules are expressed with
 * RequiredIf attributes tied to TitleType and Documentary. AddId and RemoveId edit the Ids list,
 * which the constructor seeds with one SSN entry.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Enums.PAPI;
using PRIVETEC.Shared.JsonConverters;
using PRIVETEC.Shared.Utilities;
using PRIVETEC.Shared.Validators;

using NodaTime;

namespace PRIVETEC.Shared.DTOs.PAPI;

public class Principal : Person
{
    /// <summary>
    /// The base constructor runs first, so Name and ContactInfo already exist. Here DOB gets a new
    /// Date and Ids gets exactly one Id of type SSN.
    /// </summary>
    public Principal()
    {
        ResidingCountry = ElavonCountry.UnitedStates;
        PrimaryNationality = ElavonCountry.UnitedStates;
        DocumentaryInfo = new DocumentaryInfo();
        AlternateAddressInfo = new AlternateAddressInfo();
        Positions = new Positions();
        DOB = new Date();
        Ids = new List<Id>();
        Ids.Add(new Id(IdType.SSN));
    }
    
    public bool ResponsibleParty { get; set; }

    public bool SigningAgreement { get; set; }

    public bool SigningPersonalGuarantee { get; set; }

    public bool UsPerson { get; set; }

    [Required]
    public TitleType? TitleType { get; set; }
    
    /// <summary>
    /// RequiredIf ties this text to TitleType being Other.
    /// </summary>
    [RequiredIf(nameof(TitleType), Enums.PAPI.TitleType.Other)]
    public string? Title { get; set; }

    [Required]
    public ElavonCountry? ResidingCountry { get; set; }

    [Required]
    public ElavonCountry? PrimaryNationality { get; set; }

    [Required]
    public Positions Positions { get; set; }

    [Required]
    public DocumentaryInfo DocumentaryInfo { get; set; }

    [Required]
    public AlternateAddressInfo AlternateAddressInfo { get; set; }

    /// <summary>
    /// Range is inclusive, so 0 and 100 pass and 100.5 fails, and Required rejects null. The named
    /// converter handles how the value is written to and read from JSON.
    /// </summary>
    [Required, Range(0, 100), JsonConverter(typeof(JsonNullableDoubleStringConverter))]
    public double? OwnershipPct { get; set; }

    /// <summary>
    /// Overrides the base DOB only to add Required, keeping the dob JSON name.
    /// </summary>
    [Required, JsonPropertyName("dob")]
    public override Date DOB { get; set; }

    /// <summary>
    /// Appends an Id built by its parameterless constructor, unlike the SSN-typed entry added at
    /// construction.
    /// </summary>
    public void AddId()
    {
        Ids.Add(new Id());
    }

    /// <summary>
    /// Returns false when id is not in the list. List.Remove drops only the first entry that Equals
    /// it.
    /// </summary>
    public bool RemoveId(Id id)
    {
        return Ids.Remove(id);
    }
}

/// <summary>
/// Documentary is false by default, so the RequiredIf fields below are tied to a flag that starts
/// off. The verifier and issuer defaults are preset anyway.
/// </summary>
public class DocumentaryInfo
{
    public DocumentaryInfo()
    {
        Documentary = false;
        DocumentaryVerifier = Enums.PAPI.DocumentaryVerifier.NotVerified; 
        DocumentaryIssuer = ElavonCountry.UnitedStates;
    }

    public bool Documentary { get; set; }

    [RequiredIf(nameof(Documentary), true)]
    public string IdNumber { get; set; }

    [RequiredIf(nameof(Documentary), true)]
    public Date IssueDate { get; set; }

    [RequiredIf(nameof(Documentary), true)]
    public Date ExpiryDate { get; set; }

    [RequiredIf(nameof(Documentary), true)]
    public ElavonState? IssuingState { get; set; }

    [RequiredIf(nameof(Documentary), true)]
    public ElavonCountry? DocumentaryIssuer { get; set; }

    [RequiredIf(nameof(Documentary), true)]
    public PrincipalDocumentType? DocumentaryType { get; set; }

    [RequiredIf(nameof(Documentary), true)]
    public DocumentaryVerifier? DocumentaryVerifier { get; set; }
}

public class AlternateAddressInfo
{
    public AlternateAddressInfo()
    {
        DocumentNeeded = false;
    }

    public bool DocumentNeeded { get; set; }
}

/// <summary>
/// Each flag is nullable, so a fresh instance has every position unset rather than false. The JSON
/// names are upper-case tokens.
/// </summary>
public class Positions
{
    [JsonPropertyName("OFFICER")]
    public bool? Officer { get; set; }

    [JsonPropertyName("PARTNER")]
    public bool? Partner { get; set; }

    [JsonPropertyName("DIRECTOR")]
    public bool? Director { get; set; }

    [JsonPropertyName("OWNER")]
    public bool? Owner { get; set; }

    [JsonPropertyName("SECRETARY")]
    public bool? Secretary { get; set; }

    [JsonPropertyName("OTHER")]
    public bool? Other { get; set; }

    [JsonPropertyName("BENEFICIAL_OWNER")]
    public bool? BeneficialOwner { get; set; }

    [JsonPropertyName("AUTHORIZED_SIGNER")]
    public bool? AuthorizedSigner { get; set; }

    [JsonPropertyName("SOLE_PROP")]
    public bool? SoleProp { get; set; }
}
