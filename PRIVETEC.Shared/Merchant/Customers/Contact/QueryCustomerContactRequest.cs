/*
 * Selects a single customer contact by its ContactPId for lookup.
 */
namespace PRIVETEC.Shared.Merchant.Customers.Contact;

public record QueryCustomerContactRequest(Guid? ContactPId);
