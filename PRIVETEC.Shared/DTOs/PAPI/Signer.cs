/*
 * Describes one party in a signature request, built either empty or from a Principal. Either way,
 * Language is English and SignerId is "Signer1", and SignerName is sent as signer in JSON.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Enums.PAPI;

namespace PRIVETEC.Shared.DTOs.PAPI;

public class Signer
{
    public Signer()
    {
        Language = Language.English;
        SignerId = "Signer1";
        SignerName = new Name();
    }

    /// <summary>
    /// Takes the name and email from principal, which must not be null, and marks the signer as a
    /// principal. It sets all three completion URLs to the same value, whereas the parameterless
    /// constructor leaves them null.
    /// </summary>
    public Signer(Principal principal)
    {
        Language = Language.English;
        SignerId = "Signer1";
        SigningCompleteUrl = "https://business.vendor.example";
        SigningDeclineUrl = "https://business.vendor.example";
        SigningExpiredUrl = "https://business.vendor.example";
        SignerName = principal.Name;
        EmailAddress = principal.ContactInfo.EmailAddress;
        Principal = true;
    }

    [JsonPropertyName("signer")]
    public Name SignerName { get; set; }

    public string? SignerId { get; set; }

    public string? EmailAddress { get; set; }

    public bool Principal { get; set; }

    public string? SigningCompleteUrl { get; set; }
    public string? SigningDeclineUrl { get; set; }
    public string? SigningExpiredUrl { get; set; }

    public Language Language { get; set; }
    
}
