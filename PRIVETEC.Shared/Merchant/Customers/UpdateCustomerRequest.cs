/*
 * Request to update a customer's name, business flag and status, plus its email, phone and address
 * lists. Each read of ValidationResult runs UpdateCustomerRequestValidator over the current
 * values.
 */
using System.Text.Json.Serialization;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Customers;
public class UpdateCustomerRequest : IValidatable, IHasValidator<UpdateCustomerRequestValidator>
{
    public Guid? CustomerPId { get; set; }

    public bool IncludeContacts { get; set; } = false;

    public string Name { get; set; }

    public bool IsBusiness { get; set; }

    public CustomerStatus Status { get; set; }

    // Validation.
    [JsonIgnore]
    public ValidationResult ValidationResult => this.Validator.Validate(this);

    /// <summary>
    /// The three lists start empty, so the validator's per-item rules find nothing to check until
    /// entries are added. The lists may still be set to null.
    /// </summary>
    public List<CustomerEmail>? Emails { get; set; } = new List<CustomerEmail>();

    public List<CustomerPhone>? Phones { get; set; } = new List<CustomerPhone>();
    public List<CustomerAddress>? Addresses { get; set; } = new List<CustomerAddress>();


    
    [JsonIgnore]
    public UpdateCustomerRequestValidator Validator { get; } = new();
}
