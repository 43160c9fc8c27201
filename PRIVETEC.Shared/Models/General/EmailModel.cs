/*
 * Holds one email address owned through a business, customer or contact id, with required, format
 * and length validation. Factories set the owner and the primary flag, and Copy duplicates every
 * field into a new instance.
 */
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.Models.General;

public class EmailModel
{
    public EmailModel()
    {
        IsPrimary = false;
    }
    /// <summary>
    /// EmailAddress may be left null here, in which case the instance fails the Required rule until
    /// it is filled.
    /// </summary>
    public EmailModel(bool isPrimary, string emailAddress = null)
    {
        IsPrimary = isPrimary;
        EmailAddress = emailAddress;
    }

    public static EmailModel WithNoParentId(bool isPrimary = false) => new() { IsPrimary = isPrimary };
    public static EmailModel WithBusinessId(Guid? businessId, bool isPrimary = false) => new() { BusinessId = businessId, IsPrimary = isPrimary };
    public static EmailModel WithCustomerId(Guid? customerId, bool isPrimary = false) => new() { CustomerId = customerId, IsPrimary = isPrimary };
    public static EmailModel WithContactId(Guid? contactId, bool isPrimary = false) => new() { ContactId = contactId, IsPrimary = isPrimary };

    #region Props
    public Guid? Id { get; set; }

    public Guid? BusinessId { get; set; }

    public Guid? CustomerId { get; set; }

    public Guid? ContactId { get; set; }

    public bool IsPrimary { get; set; }

    [Required(ErrorMessage = "Email is required")]
    [System.ComponentModel.DataAnnotations.EmailAddress(ErrorMessage = "Enter a valid email")]
    [MaxLength(256, ErrorMessage = "Email cannot be more than 256 characters")]
    public string EmailAddress { get; set; }
    #endregion

    public EmailModel Copy()
    {
        // Copies Id and all owner ids as well, so the copy matches the source field for field
        // until one of them is edited.
        return new EmailModel()
        {
            Id = Id,
            BusinessId = BusinessId,
            CustomerId = CustomerId,
            ContactId = ContactId,
            IsPrimary = IsPrimary,
            EmailAddress = EmailAddress
        };
    }
}
