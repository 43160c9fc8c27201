/*
 * Describes a person attached to a customer, with that person's own lists of emails, phones and
 * addresses. The Primary properties choose the first flagged entry in each list, FullName joins
 * the two name parts, and UpdateRequest produces an editable copy for an update call.
 */
using PRIVETEC.Shared.Merchant.Customers.Contact;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Merchant.Customers;

public class CustomerContact : ICanBePrimary
{
    public Guid? PublicId { get; set; }
    public Guid? CustomerPId { get; set; }
    public bool IsPrimary { get; set; }
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    public List<CustomerContactEmail> Emails { get; set; } = [];
    public List<CustomerContactPhone> Phones { get; set; } = [];
    public List<CustomerContactAddress> Addresses { get; set; } = [];

    [JsonIgnore]
    public CustomerContactEmail? PrimaryEmail => Emails.FirstOrDefault(x => x.IsPrimary);
    [JsonIgnore]
    public CustomerContactPhone? PrimaryPhone => Phones.FirstOrDefault(x => x.IsPrimary);
    [JsonIgnore]
    public CustomerContactAddress? PrimaryAddress => Addresses.FirstOrDefault(x => x.IsPrimary);
    [JsonIgnore]
    public string FullName => FirstName + " " + LastName;

    public UpdateCustomerContactRequest UpdateRequest()
    {
        // Child entries are cloned with Copy so the request can be edited apart from this contact;
        // IsPrimary and CustomerPId are not passed.
        return new UpdateCustomerContactRequest
        {
            PublicId = PublicId,
            FirstName = FirstName,
            LastName = LastName,
            Emails = Emails.Select(x => x.Copy()).ToList(),
            Phones = Phones.Select(x => x.Copy()).ToList(),
            Addresses = Addresses.Select(x => x.Copy()).ToList(),
        };
    }
}
