/*
 * A person's first, optional middle and last name. Each part is limited to 255 characters, and
 * first and last are required.
 */
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class Name
    {
        public Name()
        {
        }

        public Name(string firstName, string lastName, string? middleName = null)
        {
            FirstName = firstName;
            LastName = lastName;
            MiddleName = middleName;
        }

        [Required]
        [MaxLength(255)]
        public string? FirstName { get; set; }

        [MaxLength(255)]
        public string? MiddleName { get; set; }

        [Required]
        [MaxLength(255)]
        public string? LastName { get; set; }
    }
}
