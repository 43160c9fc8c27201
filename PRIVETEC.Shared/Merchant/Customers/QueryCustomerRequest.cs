/*
 * Asks for a single customer by its id, which may be null.
 */
namespace PRIVETEC.Shared.Merchant.Customers;

public record QueryCustomerRequest(Guid? CustomerPId);
