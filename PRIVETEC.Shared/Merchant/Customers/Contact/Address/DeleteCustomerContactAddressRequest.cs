/*
 * Pairs a contact id with the address id to delete.
 */
namespace PRIVETEC.Shared.Merchant.Customers.Contact.Address;

public record DeleteCustomerContactAddressRequest(
    Guid? ContactPId,
    Guid? ContactAddressPId);
