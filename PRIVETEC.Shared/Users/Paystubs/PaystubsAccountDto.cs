/*
 * Plain data object holding an account's identifiers, email, employment type and
 * email-confirmation flag, with no behavior of its own.
 */
using PRIVETEC.Shared.Enums.Check;

namespace PRIVETEC.Shared.Users.Paystubs
{
    public class PaystubsAccountDto
    {
        public string Id { get; set; }

        public string Email { get; set; }

        public string CheckCompanyId { get; set; }
        public string CheckId { get; set; }

        public EmploymentType EmploymentType { get; set; } 

        public bool EmailConfirmed { get; set; }
    }
}
