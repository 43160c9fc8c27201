/*
 * Represents a person attached to a customer, with names, a primary flag and their own emails,
 * phones and addresses. Copy builds new lists and clones each child item through that item's own
 * Copy.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Models.General;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Models.Merchant;

public class ContactModel 
{
    public ContactModel()
    {
        IsPrimary = false;
    }

    /// <summary>
    /// The customerId argument is stored as CustomerPId, which validation requires.
    /// </summary>
    public ContactModel(Guid? customerId, bool isPrimary = false)
    {
        CustomerPId = customerId;
        IsPrimary = isPrimary;
    }

    #region Profile
    public Guid? PublicId { get; set; }

    [Required]
    public Guid? CustomerPId { get; set; }

    [Required(ErrorMessage = "First name is required")]
    [MaxLength(128, ErrorMessage = "Name cannot be more than 128 characters")]
    public string FirstName { get; set; }

    [Required(ErrorMessage = "Last name is required")]
    [MaxLength(128, ErrorMessage = "Name cannot be more than 128 characters")]
    public string LastName { get; set; }

    public bool IsPrimary { get; set; }
    #endregion

    #region Emails
    public List<EmailModel> Emails { get; set; } = new();

    [JsonIgnore]
    public string FullName { get => FirstName + " " + LastName; }
    #endregion

    #region Phones
    public List<PhoneModel> Phones { get; set; } = new();
    #endregion

    #region Addresses
    public List<AddressModel> Addresses { get; set; } = new();
    #endregion

    public ContactModel Copy()
    {
        return new()
        {
            PublicId = PublicId,
            CustomerPId = CustomerPId,
            FirstName = FirstName,
            LastName = LastName,
            IsPrimary = IsPrimary,
            Emails = Emails?.Select(x => x.Copy())?.ToList() ?? new(),
            Phones = Phones?.Select(x => x.Copy())?.ToList() ?? new(),
            Addresses = Addresses?.Select(x => x.Copy())?.ToList() ?? new(),
        };
    }
}
