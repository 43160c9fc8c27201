/*
 * Names which of a customer's emails should become its primary one.
 */
namespace PRIVETEC.Shared.Merchant.Customers.Email;
public record SetPrimaryCustomerEmailRequest(Guid? CustomerPId, Guid? CustomerEmailPId);
