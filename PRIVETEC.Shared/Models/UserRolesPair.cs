/*
 * Pairs a user id with a list of roles, and validation requires both.
 */
using System.ComponentModel.DataAnnotations;
using PRIVETEC.Shared.Enums;

namespace PRIVETEC.Shared.Models
{
    public class UserRolesPair
    {
        [Required]
        public string? UserId { get; set; }

        [Required]
        public List<AuthRole>? Roles { get; set; }
    }
}
