/*
 * Names which stored card should become a customer's primary card.
 */
namespace PRIVETEC.Shared.Merchant.Customers.StoredCard;

public class SetPrimaryCustomerStoredCardRequest
{
    public Guid? CustomerPId { get; set; }
    public Guid? StoredCardPId { get; set; }
}
