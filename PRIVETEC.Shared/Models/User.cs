/*
 * Editable user profile whose data annotations limit names, email and phone. It converts to and
 * from LoggedInUser, but only id, names, email and phone cross over.
 */
using System.ComponentModel.DataAnnotations;
using PRIVETEC.Shared.Users;

namespace PRIVETEC.Shared.Models
{
    public class User
    {
        public User() { }

        public User(Guid businessId)
        {
            BusinessId = businessId;
        }

        /// <summary>
        /// Copies id, names, email and phone from the logged-in user, while BusinessId and the
        /// three Check ids stay null.
        /// </summary>
        public User(LoggedInUser loggedInUser)
        {
            ToUser(loggedInUser);
        }

        public string? Id { get; set; }

        public Guid? BusinessId { get; set; }

        [MaxLength(128)]
        public string? CheckCompanyId { get; set; }

        [MaxLength(128)]
        public string? CheckEmployeeId { get; set; }

        [MaxLength(128)]
        public string? CheckContractorId { get; set; }

        [Required(ErrorMessage = "First name is required")]
        [MaxLength(128, ErrorMessage = "First name cannot be longer than 128 characters")]
        public string? FirstName { get; set; }

        [Required(ErrorMessage = "Last name is required")]
        [MaxLength(128, ErrorMessage = "Last name cannot be longer than 128 characters")]
        public string? LastName { get; set; }

        [Required(ErrorMessage = "Email required")]
        [EmailAddress(ErrorMessage = "Enter valid email")]
        [MaxLength(256, ErrorMessage = "Email cannot be longer than 256 characters")]
        public string? Email { get; set; }

        [Phone(ErrorMessage = "Enter valid phone number")]
        [MaxLength(50, ErrorMessage = "Phone number cannot be longer than 50 characters")]
        public string? PhoneNumber { get; set; }
        /// <summary>
        /// Always joins the two names with a space, so missing names give a leading, trailing or
        /// lone space rather than null.
        /// </summary>
        public string? FullName => $"{FirstName} {LastName}";

        private void ToUser(LoggedInUser loggedInUser)
        {
            Id = loggedInUser.Id;
            FirstName = loggedInUser.FirstName;
            LastName = loggedInUser.LastName;
            Email = loggedInUser.Email;
            // The source's Phone maps to PhoneNumber here, and back again in ToLoggedInUser.
            PhoneNumber = loggedInUser.Phone;
        }

        /// <summary>
        /// Passes null as the sixth argument. BusinessId and the Check ids are not carried over, so
        /// a round trip through LoggedInUser loses them.
        /// </summary>
        public LoggedInUser ToLoggedInUser()
        {
            return new LoggedInUser(Id, FirstName, LastName, Email, PhoneNumber, null);
        }
    }
}
