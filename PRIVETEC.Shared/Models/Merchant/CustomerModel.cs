/*
 * Represents a business's customer with its invoices, stored cards, contacts and contact details.
 * The first primary-flagged entry of each list is exposed as a JSON-ignored shortcut. Copy builds
 * a new list for every collection, so the copy's lists can be edited without changing the source's
 * lists.
 */
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Invoices;
using PRIVETEC.Shared.Merchant.StoredCards;
using PRIVETEC.Shared.Models.General;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Models.Merchant;

public class CustomerModel
{
    public CustomerModel()
    {

    }

    /// <summary>
    /// Links the new customer to its owning business through BusinessPId; every other field stays
    /// at its default.
    /// </summary>
    public CustomerModel(Guid? businessPId)
    {
        BusinessPId = businessPId;
    }

    #region Profile
    public Guid? PublicId { get; set; }

    public Guid? BusinessPId { get; set; }

    [Required(ErrorMessage = "Name is required")]
    [MaxLength(128, ErrorMessage = "Name cannot be more than 128 characters")]
    public string Name { get; set; }

    public bool IsBusiness { get; set; }

    public CustomerStatus Status { get; set; }
    #endregion

    #region Invoices
    public List<Invoice> Invoices { get; set; } = new();
    #endregion

    #region Payment Cards
    public List<StoredCard> CardTokens { get; set; } = new();

    [JsonIgnoreAttribute]
    public StoredCard PrimaryCardToken { get => CardTokens?.FirstOrDefault(x => x.IsPrimary); }
    #endregion

    #region Contacts
    public List<ContactModel> Contacts { get; set; } = new();

    [JsonIgnore]
    public ContactModel PrimaryContact { get => Contacts?.FirstOrDefault(x => x.IsPrimary); }
    #endregion

    #region Emails
    public List<EmailModel> Emails { get; set; } = new();

    [JsonIgnore]
    public EmailModel PrimaryEmail { get => Emails?.FirstOrDefault(x => x.IsPrimary); }
    #endregion

    #region Phones
    public List<PhoneModel> Phones { get; set; } = new();

    [JsonIgnore]
    public PhoneModel PrimaryPhone { get => Phones?.FirstOrDefault(x => x.IsPrimary); }
    #endregion

    #region Addresses
    public List<AddressModel> Addresses { get; set; } = new();

    [JsonIgnore]
    public AddressModel PrimaryAddress { get => this.Addresses?.FirstOrDefault(x => x.IsPrimary); }
    #endregion

    /// <summary>
    /// Contacts are cloned through ContactModel.Copy, which in turn clones their emails, phones and
    /// addresses. Invoices and stored cards go through their own extension Copy methods.
    /// </summary>
    public CustomerModel Copy(bool copyChildren = true)
    {
        return new()
        {
            PublicId = PublicId,
            BusinessPId = BusinessPId,
            Name = Name,
            IsBusiness = IsBusiness,
            Status = Status,
            Invoices = Invoices?.Select(x => InvoiceExtensions.Copy(x))?.ToList() ?? new(),
            CardTokens = CardTokens?.Select(x => StoredCardExtensions.Copy(x))?.ToList() ?? new(),
            Contacts = Contacts?.Select(x => x.Copy())?.ToList() ?? new(),
            Emails = Emails?.Select(x => x.Copy())?.ToList() ?? new(),
            Phones = Phones?.Select(x => x.Copy())?.ToList() ?? new(),
            Addresses = Addresses?.Select(x => x.Copy())?.ToList() ?? new(),
        };
    }
}
