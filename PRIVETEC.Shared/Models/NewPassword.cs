/*
 * Password-change form: the current password plus the new one entered twice, each 8 to 128
 * characters.
 */
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.Models;

public class NewPassword
{
    [Required(ErrorMessage = "Please enter your current password")]
    [DataType(DataType.Password)]
    [MinLength(8), MaxLength(128)]
    public string OldPassword { get; set; }

    [Required(ErrorMessage = "Please enter a new password")]
    [DataType(DataType.Password)]
    [MinLength(8), MaxLength(128)]
    public string Password { get; set; }
    
    /// <summary>
    /// Compare uses its default message; "abcdefgh" against "abcdefgi" fails it while both pass the
    /// length rules.
    /// </summary>
    [Required(ErrorMessage = "Please confirm your password")]
    [DataType(DataType.Password)]
    [Compare("Password")]
    [MinLength(8), MaxLength(128)]
    public string ConfirmPassword { get; set; }
}
