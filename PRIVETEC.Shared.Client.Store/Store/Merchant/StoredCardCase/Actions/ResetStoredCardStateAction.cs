/*
 * Empty action that makes the reducer restore the initial stored-card state.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Merchant.StoredCardCase.Actions
{
    public record ResetStoredCardStateAction();
}
