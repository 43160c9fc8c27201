/*
 * Identifies one phone of one customer for deletion, by their two ids.
 */
namespace PRIVETEC.Shared.Merchant.Customers.Phone;

public record DeleteCustomerPhoneRequest(Guid? CustomerPId, Guid? CustomerPhonePId);
