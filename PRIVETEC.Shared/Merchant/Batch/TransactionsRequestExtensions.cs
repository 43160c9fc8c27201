/*
 * Builds a new transaction filter from an existing one with the same values.
 */
namespace PRIVETEC.Shared.Merchant.Batch;

public static class TransactionsRequestExtensions
{
    public static TransactionsRequest Copy(this TransactionsRequest request)
    {
        return new TransactionsRequest
        {
            BusinessPIds = request.BusinessPIds,
            MerchantIds = request.MerchantIds,

            TransactionDateAfter = request.TransactionDateAfter,
            TransactionDateBefore = request.TransactionDateBefore,
            MinimumAmount = request.MinimumAmount,
            MaximumAmount = request.MaximumAmount,
        };
    }
}
