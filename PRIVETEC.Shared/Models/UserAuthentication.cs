/*
 * Login form input: email and password are required, and the email must be well formed and no
 * longer than 256 characters. RememberMe is an optional flag.
 */
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.Models
{
    public class UserAuthentication
    {
        [Required(ErrorMessage = "Email required")]
        [EmailAddress(ErrorMessage = "Enter valid email")]
        [MaxLength(256, ErrorMessage = "Email cannot be longer than 256 characters")]
        public string? Email { get; set; }

        [Required(ErrorMessage = "Password required")]
        [DataType(DataType.Password)]
        public string? Password { get; set; }

        public bool RememberMe { get; set; }
    }
}
