/*
 * Selects all contacts belonging to the customer given by CustomerPId.
 */
namespace PRIVETEC.Shared.Merchant.Customers.Contact;

public record QueryCustomerContactsRequest(Guid? CustomerPId);
