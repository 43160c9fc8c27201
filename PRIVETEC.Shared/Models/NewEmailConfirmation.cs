/*
 * Confirms an email change by pairing the password and email with the token id and token; all four
 * are required.
 */
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.Models;

public class NewEmailConfirmation
{
    [Required]
    [DataType(DataType.Password)]
    public string Password { get; set; }

    [Required]
    [EmailAddress]
    [DataType(DataType.EmailAddress)]
    public string Email { get; set; }
    
    [Required]
    public string TokenId { get; set; }
    
    [Required]
    public string Token { get; set; }
}
