/*
 * Copies a batch filter into a new request; scalar values are copied by value.
 */
namespace PRIVETEC.Shared.Merchant.Batch;

public static class BatchesRequestExtensions
{
    public static BatchesRequest Copy(this BatchesRequest request)
    {
        return new BatchesRequest
        {
            BusinessPIds = request.BusinessPIds,
            MerchantIds = request.MerchantIds,

            BatchType = request.BatchType,
            BatchDateAfter = request.BatchDateAfter,
            BatchDateBefore = request.BatchDateBefore,
            MinimumAmount = request.MinimumAmount,
            MaximumAmount = request.MaximumAmount,
        };
    }
}
