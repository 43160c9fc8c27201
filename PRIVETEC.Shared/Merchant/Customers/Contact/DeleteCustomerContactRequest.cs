/*
 * Identifies a contact to delete by its CustomerPId and ContactPId.
 */
namespace PRIVETEC.Shared.Merchant.Customers.Contact;

public record DeleteCustomerContactRequest(Guid? CustomerPId, Guid? ContactPId);
