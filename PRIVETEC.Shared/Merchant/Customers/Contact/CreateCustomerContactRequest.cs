/*
 * Holds the fields for creating a customer contact. Each read of ValidationResult runs
 * CreateCustomerContactRequestValidator again on the current values, so the result reflects any
 * later edits.
 */
using System.Text.Json.Serialization;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Customers.Contact;

public class CreateCustomerContactRequest : IValidatable, IHasValidator<CreateCustomerContactRequestValidator>
{
    public Guid? CustomerPId { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    /// <summary>
    /// The three primary sub-objects start as new empty instances, not null. Their types still
    /// allow null to be assigned.
    /// </summary>
    public CustomerContactEmail? PrimaryEmail { get; set; } = new();
    public CustomerContactPhone? PrimaryPhone { get; set; } = new();
    public CustomerContactAddress? PrimaryAddress { get; set; } = new();


    // Validation.
    [JsonIgnore]
    public ValidationResult ValidationResult => this.Validator.Validate(this);
    [JsonIgnore]
    public CreateCustomerContactRequestValidator Validator { get; } = new();
}
