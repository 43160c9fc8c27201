/*
 * Action carrying a new list of batches to store in the recent-batches state.
 */
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Merchant.Transactions;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.RecentBatchesCase.Actions
{
    public record UpdateBatchesAction(List<BatchModel> Batches);
}
