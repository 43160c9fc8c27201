/*
 * Carries the company id and the signer's name, title and email as a JSON body with snake_case
 * keys, checked through DataAnnotations.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Onboard;

public class CheckCompanyOnboard
{
    /// <summary>
    /// The empty constructor lets deserializers and form binding create an instance before setting
    /// properties.
    /// </summary>
    public CheckCompanyOnboard()
    {

    }
    /// <summary>
    /// If signerTitle is left out, SignerTitle stays null and its Required check reports "Signer
    /// title required".
    /// </summary>
    public CheckCompanyOnboard(string companyId, string signerName, string email, string? signerTitle = null)
    {
        Company = companyId;
        SignerName = signerName;
        Email = email;
        SignerTitle = signerTitle;
    }

    [Required]
    [JsonPropertyName("company")]
    public string? Company { get; set; }
    [Required(ErrorMessage = "Signer name required")]
    [JsonPropertyName("signer_name")]
    public string? SignerName { get; set; }
    [Required(ErrorMessage = "Signer title required")]
    [JsonPropertyName("signer_title")]
    public string? SignerTitle { get; set; }
    [Required(ErrorMessage = "Signer email required")]
    [EmailAddress(ErrorMessage = "Enter valid email")]
    [JsonPropertyName("email")]
    public string? Email { get; set; }
}
