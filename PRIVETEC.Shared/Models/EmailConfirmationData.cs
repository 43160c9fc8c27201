/*
 * Carries the token id and token submitted to confirm an email; Required rejects null or empty
 * strings for both.
 */
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.Models;

public class EmailConfirmationData
{
    public EmailConfirmationData() {}

    public EmailConfirmationData(string tokenId, string token)
    {
        TokenId = tokenId;
        Token = token;
    }

    [Required]
    public string TokenId { get; set; }
    
    [Required]
    public string Token { get; set; }
}
