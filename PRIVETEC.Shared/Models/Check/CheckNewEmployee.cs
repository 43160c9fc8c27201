/*
 * Pairs a user with a new employee. The Required attributes make DataAnnotations validation reject
 * a missing one, while the parameterless constructor leaves both null.
 */
using System.ComponentModel.DataAnnotations;
using PRIVETEC.Shared.DTOs.Check.Employee;

namespace PRIVETEC.Shared.Models.Check
{
    public class CheckNewEmployee
    {
        public CheckNewEmployee()
        {
        }

        public CheckNewEmployee(User user, CheckEmployee employee)
        {
            this.User = user;
            this.Employee = employee;
        }

        [Required]
        public User User { get; set; }

        [Required]
        public CheckEmployee Employee { get; set; }
    }
}
