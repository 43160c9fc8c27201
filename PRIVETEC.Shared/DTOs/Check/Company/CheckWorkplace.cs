/*
 * Represents a company workplace for JSON exchange. It can be built empty, from a company id, or
 * from a WorkplaceDto. It carries Required attributes, and ModelValidator produces separate
 * validation results for the workplace and its address.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Responses.Check;
using PRIVETEC.Shared.Validators;

namespace PRIVETEC.Shared.DTOs.Check.Company;

public class CheckWorkplace
{
    [JsonPropertyName("active")]
    public bool Active { get; set; } = true;
    
    /// <summary>
    /// Starts as an empty instance, so Address is null only if it is set to null explicitly.
    /// </summary>
    [Required(ErrorMessage = "Address is required")]
    [JsonPropertyName("address")]
    public CheckAddress Address { get; set; } = new();
	
    public CheckWorkplace() { }
    
    public CheckWorkplace(string? companyId)
    {
        Company = companyId;
    }
    
    /// <summary>
    /// Maps the DTO's CheckWorkplaceId to Id and wraps its address in a new CheckAddress; the
    /// company id comes from the caller, not the DTO.
    /// </summary>
    public CheckWorkplace(WorkplaceDto workplace, string companyId)
    {
        Id = workplace.CheckWorkplaceId;
        Company = companyId;
        Name = workplace.Name;
        Active = workplace.Active;
        Address = new CheckAddress(workplace.Address);
    }
    
    [JsonPropertyName("id")]
    public string? Id { get; set; }
    
    [Required]
    [JsonPropertyName("company")]
    public string? Company { get; set; }
    
    [Required(ErrorMessage = "Name is required")]
    [JsonPropertyName("name")]
    public string? Name { get; set; }

    /// <summary>
    /// Both results are recomputed on every read, and &amp;&amp; skips the address check when the
    /// workplace result fails.
    /// </summary>
    [JsonIgnore] public bool IsValid => WorkplaceValidationResult.Succeeded && AddressValidationResult.Succeeded;
    
    [JsonIgnore] public CustomValidationResult WorkplaceValidationResult => ModelValidator.Validate(this);
    
    [JsonIgnore] public CustomValidationResult AddressValidationResult => ModelValidator.Validate(this.Address);

    /// <summary>
    /// Address.Copy() requires a non-null Address.
    /// </summary>
    public CheckWorkplace Copy()
    {
        return new CheckWorkplace
        {
            Id = Id,
            Company = Company,
            Name = Name,
            Active = Active,
            Address = Address.Copy()
        };
    }
}
