/*
 * Carries the edited state of a contact: its PublicId, its names, and full lists of emails, phones
 * and addresses, checked by UpdateCustomerContactRequestValidator.
 */
namespace PRIVETEC.Shared.Merchant.Customers.Contact;

#region Port zone

using Addresses;
using global::NodaTime;
using FluentValidation.Results;
using Email;
using Phone;
using System.Text.Json.Serialization;

#endregion

public class UpdateCustomerContactRequest : IValidatable, IHasValidator<UpdateCustomerContactRequestValidator>
{
    public Guid? PublicId { get; set; }

    public string? FirstName { get; set; }
    public string? LastName { get; set; }

    /// <summary>
    /// The lists start empty, so a new request has no entries rather than null lists.
    /// </summary>
    public List<CustomerContactEmail> Emails { get; set; } = [];
    public List<CustomerContactPhone> Phones { get; set; } = [];
    public List<CustomerContactAddress> Addresses { get; set; } = [];

    /// <summary>
    /// Validation is recomputed on each read, and JsonIgnore keeps it out of serialized requests.
    /// </summary>
    [JsonIgnore] public ValidationResult ValidationResult => Validator.Validate(this);
    [JsonIgnore] public UpdateCustomerContactRequestValidator Validator { get; } = new();
}
