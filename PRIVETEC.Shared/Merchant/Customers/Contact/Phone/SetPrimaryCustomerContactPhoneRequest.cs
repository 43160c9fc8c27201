/*
 * Names which phone, by ContactPhonePId, becomes the contact's primary.
 */
namespace PRIVETEC.Shared.Merchant.Customers.Contact.Phone;

public record SetPrimaryCustomerContactPhoneRequest(Guid? ContactPId, Guid? ContactPhonePId);
