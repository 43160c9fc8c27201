/*
 * Empty action record; dispatching it signals that the customer state should be reset.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions;
public record ResetCustomerStateAction
{
}
