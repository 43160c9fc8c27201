/*
 * Sign-up form data: a user, a business, and a password entered twice.
 */
using System.ComponentModel.DataAnnotations;

using PRIVETEC.Shared.Models.General;

namespace PRIVETEC.Shared.Models;

public class NewAccount
{
    /// <summary>
    /// Creates an empty User and BusinessModel so bound form fields have objects to fill.
    /// </summary>
    public NewAccount()
    {
        User = new User();
        Business = new BusinessModel();
    }

    public NewAccount(User user, BusinessModel business)
    {
        User = user;
        Business = business;
    }

    [Required]
    public User User { get; set; }
    
    [Required]
    public BusinessModel Business { get; set; }
    
    [Required(ErrorMessage = "A password is required")]
    [DataType(DataType.Password)]
    public string Password { get; set; }
    
    /// <summary>
    /// Compare reports "Passwords do not match" when this differs from Password; neither field has
    /// length limits here, unlike NewPassword.
    /// </summary>
    [Required(ErrorMessage = "Please confirm your password")]
    [Compare("Password", ErrorMessage = "Passwords do not match")]
    public string ConfirmPassword { get; set; }
}
