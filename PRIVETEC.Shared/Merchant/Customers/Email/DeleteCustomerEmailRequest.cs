/*
 * Identifies one email of one customer for deletion, by their two ids.
 */
namespace PRIVETEC.Shared.Merchant.Customers.Email;

public record DeleteCustomerEmailRequest(Guid? CustomerPId, Guid? CustomerEmailPId);
