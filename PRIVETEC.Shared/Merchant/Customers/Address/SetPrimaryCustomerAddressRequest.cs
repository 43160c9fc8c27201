/*
 * Pairs a customer id with the address id to make primary.
 */
namespace PRIVETEC.Shared.Merchant.Customers.Address;

public record SetPrimaryCustomerAddressRequest(
    Guid? CustomerPId,
    Guid? CustomerAddressPId);
