/*
 * Holds one phone number that can be tied to a business, customer or contact through nullable Guid
 * ids, with validation rules on the number. The static factories set at most one parent id and the
 * primary flag, and leave the number null.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.Models.General {
  public class PhoneModel {
    public PhoneModel() {
      IsPrimary = false;
    }

    public PhoneModel(bool isPrimary, string? phoneNumber = null) {
      IsPrimary = isPrimary;
      PhoneNumber = phoneNumber;
    }

    /// <summary>
    /// Leaves every parent id null, so the result differs from the parameterless constructor only
    /// in that the primary flag can be set.
    /// </summary>
    public static PhoneModel WithNoParentId(bool isPrimary = false) {
      return new() {
        IsPrimary = isPrimary
      };
    }

    public static PhoneModel WithBusinessId(Guid? businessId, bool isPrimary = false) {
      return new() {
        BusinessId = businessId,
        IsPrimary = isPrimary
      };
    }

    public static PhoneModel WithCustomerId(Guid? customerId, bool isPrimary = false) {
      return new() {
        CustomerId = customerId,
        IsPrimary = isPrimary
      };
    }

    public static PhoneModel WithContactId(Guid? contactId, bool isPrimary = false) {
      return new() {
        ContactId = contactId,
        IsPrimary = isPrimary
      };
    }

    public Guid? Id { get; set; }
    public Guid? BusinessId { get; set; }
    public Guid? CustomerId { get; set; }
    public Guid? ContactId { get; set; }

    public bool IsPrimary { get; set; }

    /// <summary>
    /// Required fails on null, so a model built by any factory fails validation until a number is
    /// assigned.
    /// </summary>
    [Required(ErrorMessage = "Phone number is required")]
    [Phone(ErrorMessage = "Enter valid phone number")]
    [MaxLength(50, ErrorMessage = "Cannot be more than 50 characters")]
    public string? PhoneNumber { get; set; }

    /// <summary>
    /// Every property holds a string or a Guid value, so changing the copy leaves the original
    /// unchanged.
    /// </summary>
    public PhoneModel Copy() {
      return new() {
        Id = Id,
        BusinessId = BusinessId,
        CustomerId = CustomerId,
        ContactId = ContactId,
        IsPrimary = IsPrimary,
        PhoneNumber = PhoneNumber
      };
    }
  }
}
