/*
 * Request data for sending a password reset link. Validation requires an email that is present and
 * looks like an address.
 */
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.Models
{
    public class SendPasswordResetLinkData
    {
        public SendPasswordResetLinkData() { }

        public SendPasswordResetLinkData(string email)
        {
            Email = email;
        }

        [Required]
        [EmailAddress]
        public string Email { get; set; }
    }
}
