/*
 * Holds a stored customer, with lists of emails, phones, addresses and contacts plus a status, and
 * can turn itself into an update request. The Primary properties pick the flagged entry from each
 * list, and UpdateRequest copies the editable state into a separate object.
 */
using PRIVETEC.Shared.Merchant.Customers.Contact;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Merchant.Customers;

public class Customer
{
    public Guid? PublicId { get; set; }
    public Guid? BusinessPId { get; set; }
    public string? Name { get; set; }
    public bool IsBusiness { get; set; }
    public List<CustomerEmail> Emails { get; set; } = [];
    public List<CustomerPhone> Phones { get; set; } = [];
    public List<CustomerAddress> Addresses { get; set; } = [];
    public List<CustomerContact> Contacts { get; set; } = [];
    public CustomerStatus Status { get; set; }

    /// <summary>
    /// FirstOrDefault returns the first entry with IsPrimary set, so when two are flagged the
    /// earlier one wins, and null comes back when none is.
    /// </summary>
    [JsonIgnore]
    public CustomerEmail? PrimaryEmail => Emails.FirstOrDefault(x => x.IsPrimary);
    [JsonIgnore]
    public CustomerPhone? PrimaryPhone => Phones.FirstOrDefault(x => x.IsPrimary);
    [JsonIgnore]
    public CustomerAddress? PrimaryAddress => Addresses.FirstOrDefault(x => x.IsPrimary);
    [JsonIgnore]
    public CustomerContact? PrimaryContact => Contacts.FirstOrDefault(x => x.IsPrimary);

    public UpdateCustomerRequest UpdateRequest()
    {
        // Each email, phone and address is cloned through Copy, so edits on the request leave this
        // customer's lists unchanged; contacts and BusinessPId are not carried over.
        return new UpdateCustomerRequest
        {
            CustomerPId = PublicId,
            Name = Name,
            IsBusiness = IsBusiness,
            Status = Status,
            Emails = Emails.Select(x => x.Copy()).ToList(),
            Phones = Phones.Select(x => x.Copy()).ToList(),
            Addresses = Addresses.Select(x => x.Copy()).ToList(),
        };
    }
}
