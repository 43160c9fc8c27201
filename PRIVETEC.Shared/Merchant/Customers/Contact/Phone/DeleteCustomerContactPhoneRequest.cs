/*
 * Names the phone entry to delete by ContactPId and ContactPhonePId.
 */
namespace PRIVETEC.Shared.Merchant.Customers.Contact.Phone;

public record DeleteCustomerContactPhoneRequest(Guid? ContactPId, Guid? ContactPhonePId);
