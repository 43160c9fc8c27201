/*
 * Vendor representative details that the constructor presets, including a Phone that also gets the
 * default international code. All four properties are Required, and the email is also
 * format-checked.
 */
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.DTOs.PAPI;

public class VendorInfo
{
    public VendorInfo()
    {
        RepresentativeName = "Alex Sample";
        RepresentativeEmail = "sales.rep@vendor.example";
        RepresentativeSalesCode = "62762";
        RepresentativeContactNumber = new Phone("555", "5550100");
    }

    [Required]
    public string? RepresentativeName { get; set; }

    [Required]
    public string? RepresentativeSalesCode { get; set; }

    [Required, EmailAddress]
    public string? RepresentativeEmail { get; set; }

    [Required]
    public Phone RepresentativeContactNumber { get; set; }
}
