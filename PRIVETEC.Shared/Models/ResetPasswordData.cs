/*
 * Completes a password reset with a token id and token plus a new password entered twice, 8 to 128
 * characters and matching.
 */
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.Models;

public class ResetPasswordData
{
    [Required]
    public string TokenId  { get; set; }
    
    [Required]
    public string Token    { get; set; }
    
    [Required]
    [DataType(DataType.Password)]
    [MinLength(8), MaxLength(128)]
    public string Password { get; set; }

    [Required]
    [DataType(DataType.Password)]
    [Compare("Password")]
    [MinLength(8), MaxLength(128)]
    public string ConfirmPassword { get; set; }
}
