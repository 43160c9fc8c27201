/*
 * Pairs a contact id with the email id to delete.
 */
namespace PRIVETEC.Shared.Merchant.Customers.Contact.Email;

public record DeleteCustomerContactEmailRequest(
    Guid? ContactPId,
    Guid? ContactEmailPId);
