/*
 * Relative API route for emailing a receipt.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC;

internal class ReceiptEndpoints
{
    private const string _controller = "Receipt";
    public const string EMAIL_RECEIPT = $"{_controller}/EmailReceipt";
}
