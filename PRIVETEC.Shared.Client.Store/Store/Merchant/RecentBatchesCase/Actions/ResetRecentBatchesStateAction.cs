/*
 * Empty action that makes the reducer restore the initial recent-batches state.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Merchant.RecentBatchesCase.Actions
{
    public record ResetRecentBatchesStateAction();
}
