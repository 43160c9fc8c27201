/*
 * A recurring request that also names a stored card by an optional id.
 */
namespace PRIVETEC.Shared.Merchant.Recurring;

public interface ICreateRecurringPaymentRequest : IRecurringPaymentRequest {
    Guid? StoredCardPId  { get; set; }
}
