/*
 * Sales contact that its constructor presets with a name, a phone and an email address. All three
 * are Required, and the email is also format-checked. Callers may overwrite any of them.
 */
using PRIVETEC.Shared.Addresses;
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.DTOs.PAPI;

public class SalesPersonContact
{
    public SalesPersonContact()
    {
        Name = new Name("Alex", "Sample");
        Phone = new Phone("555", "5550100");
        EmailAddress = "sales.rep@vendor.example";
    }

    [Required]
    public Name Name { get; set; }

    [Required]
    public Phone Phone { get; set; }

    [Required, EmailAddress]
    public string EmailAddress { get; set; }
}
