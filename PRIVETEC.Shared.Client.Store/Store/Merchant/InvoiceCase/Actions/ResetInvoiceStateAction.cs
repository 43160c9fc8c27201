/*
 * Action record with no data whose reducer returns a fresh initial invoice state.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Merchant.InvoiceCase.Actions;

public record ResetInvoiceStateAction
{

}
