/*
 * Marks the ContactPId contact as primary for the CustomerPId customer.
 */
namespace PRIVETEC.Shared.Merchant.Customers.Contact;

public record SetPrimaryCustomerContactRequest(Guid? CustomerPId, Guid? ContactPId);
