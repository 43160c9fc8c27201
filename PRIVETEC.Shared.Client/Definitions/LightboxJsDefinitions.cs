/*
 * Holds, as constants, the JavaScript function names that open each payment lightbox and the
 * callback names reported back when a flow approves, cancels, errors or declines.
 */
namespace PRIVETEC.Shared.Client.Definitions;

public static class LightboxJsDefinitions
{
    /// <summary>
    /// Prefix for every OPEN_ name, so OPEN_PAYMENT is "LightboxInterop.openPayment"; the callback
    /// names carry no prefix.
    /// </summary>
    const string LIGHTBOX_CLASS = "LightboxInterop";
    public const string OPEN_PAYMENT = $"{LIGHTBOX_CLASS}.openPayment";
    public const string CALLBACK_ON_TXN_CANCELLED = $"OnTxnCancelled";
    public const string CALLBACK_ON_TXN_ERROR = $"OnTxnError";
    public const string CALLBACK_ON_TXN_DECLINED = $"OnTxnDeclined";
    public const string CALLBACK_ON_TXN_APPROVED = $"OnTxnApproved";

    /// <summary>
    /// The card token, recurring, installment and invoice flows each define only an approved
    /// callback, unlike the payment flow above.
    /// </summary>
    public const string OPEN_CARD_TOKEN = $"{LIGHTBOX_CLASS}.openCardToken";
    public const string CALLBACK_ON_CARD_TOKEN_APPROVED = $"OnCardTokenApproved";

    public const string OPEN_RECURRING_PAYMENT = $"{LIGHTBOX_CLASS}.openRecurring";
    public const string CALLBACK_ON_RECURRING_APPROVED = $"OnRecurringApproved";

    public const string OPEN_INSTALLMENT_PAYMENT = $"{LIGHTBOX_CLASS}.openInstallment";
    public const string CALLBACK_ON_INSTALLMENT_APPROVED = $"OnInstallmentApproved";

    public const string OPEN_INVOICE_PAYMENT = $"{LIGHTBOX_CLASS}.openInvoice";
    public const string CALLBACK_ON_INVOICE_APPROVED = $"OnInvoiceApproved";
}
