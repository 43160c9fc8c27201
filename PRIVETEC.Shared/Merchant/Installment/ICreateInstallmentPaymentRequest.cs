/*
 * An installment creation request that adds customer and stored card ids; it does not inherit
 * ICreateRecurringPaymentRequest, even though both declare StoredCardPId.
 */
using PRIVETEC.Shared.Merchant.Recurring;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Merchant.Installment;

public interface ICreateInstallmentPaymentRequest : IInstallmentPaymentRequest, IRecurringPaymentRequest, IValidatable {
    Guid? CustomerPId  { get; set; }
    Guid? StoredCardPId  { get; set; }
}
