/*
 * Names which of a customer's phones should become its primary one.
 */
namespace PRIVETEC.Shared.Merchant.Customers.Phone;
public record SetPrimaryCustomerPhoneRequest(Guid? CustomerPId, Guid? CustomerPhonePId);
