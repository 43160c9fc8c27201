/*
 * Pairs a user with a new contractor. The Required attributes make DataAnnotations validation
 * reject a missing one, while the parameterless constructor leaves both null.
 */
using System.ComponentModel.DataAnnotations;
using PRIVETEC.Shared.DTOs.Check.Contractor;

namespace PRIVETEC.Shared.Models.Check
{
    public class CheckNewContractor
    {
        public CheckNewContractor()
        {
        }

        public CheckNewContractor(User user, CheckContractor contractor)
        {
            this.User = user;
            this.Contractor = contractor;
        }

        [Required]
        public User User { get; set; }

        [Required]
        public CheckContractor Contractor { get; set; }
    }
}
