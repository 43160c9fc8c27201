/*
 * Email-change request: the current password and a new address that must be non-empty and pass the
 * email-format check.
 */
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.Models;

public class NewEmail
{
    [Required]
    [DataType(DataType.Password)]
    public string Password { get; set; }
    
    [Required]
    [EmailAddress]
    [DataType(DataType.EmailAddress)]
    public string UpdatedEmail { get; set; }
}
