/*
 * Pays an invoice with a card token collected through a JS lightbox. Initiate records the invoice
 * id and callbacks, asks the invoice payment service for a token and opens the JS invoice view
 * with a reference to this instance. JS then calls InvoiceApproved through that reference, which
 * pays the stored invoice with the card token and hands the result to the caller.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Invoices;
using PRIVETEC.Shared.Client.Merchant.Lightbox;
using PRIVETEC.Shared.Merchant.Invoices;
using PRIVETEC.Shared.Merchant.Lightbox;
using PRIVETEC.Shared.Models;
using Microsoft.JSInterop;

namespace PRIVETEC.Shared.RazorLib.JsInterop;

public class LightboxInvoiceInterop
{
    public LightboxInvoiceInterop(
        IJSRuntime jsRuntime,
        ILightboxService lightboxService,
        IInvoicePaymentService invoicePaymentService,
        ISnackbarErrorHandler snackbarErrorHandler,
        ITransactionResponseHandler transactionResponseHandler)
    {
        _jsRuntime = jsRuntime;
        _lightboxService = lightboxService;
        _invoicePaymentService = invoicePaymentService;
        _snackbarErrorHandler = snackbarErrorHandler;
        _transactionResponseHandler = transactionResponseHandler;
    }

    /// <summary>
    /// Copied from the request by Initiate; InvoiceApproved needs it to build the payment request.
    /// </summary>
    private Guid? InvoicePId { get; set; }
    private InvoicePaymentTokenRequest? LightboxTokenRequest { get; set; }
    private Action<HttpResult<InvoicePaymentResponse>>? OnRequestCompleted { get; set; }
    private Action<bool>? SetLoadOverlay { get; set; }

    private readonly IJSRuntime _jsRuntime;
    private readonly ILightboxService _lightboxService;
    private readonly IInvoicePaymentService _invoicePaymentService;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly ITransactionResponseHandler _transactionResponseHandler;
    private DotNetObjectReference<LightboxInvoiceInterop>? _componentRef;

    public async Task<HttpResult<InvoicePaymentTokenResponse>> Initiate(
        InvoicePaymentTokenRequest request,
        Action<HttpResult<InvoicePaymentResponse>> onRequestCompleted,
        Action<bool> setLoadOverlay)
    {
        InvoicePId = request.InvoicePId;
        LightboxTokenRequest = request;
        OnRequestCompleted = onRequestCompleted;
        SetLoadOverlay = setLoadOverlay;

        // The token comes from the invoice payment service, and a failure is shown and returned
        // without opening JS.
        var response = await _invoicePaymentService.Token(request);
        _snackbarErrorHandler.ShowResult(response);
        if (!response.Succeeded)
            return response;

        _componentRef = DotNetObjectReference.Create(this);
        // Only the lightbox part of the request and the token string go to JS.
        await _jsRuntime.InvokeVoidAsync("LightboxInterop.openInvoice",
            _componentRef, request.LightboxTokenRequest, response.Data.Token);

        return response;
    }

    [JSInvokable("OnInvoiceApproved")]
    public async Task InvoiceApproved(GenerateConvergeTokenResponse tokenResponse)
    {
        // The card token is always asked to be saved, and the card type comes from the JS result.
        var request = new InvoicePaymentRequest(
            InvoicePId,
            tokenResponse.Token,
            SaveCardToken: true,
            tokenResponse.CardType);

        // The overlay is on only for the Pay call and is turned off before the caller's callback.
        SetLoadOverlay.Invoke(true);
        var response = await _invoicePaymentService.Pay(request);
        _snackbarErrorHandler.ShowResult(response);
        // Reads the status from response data whenever data is returned, even when the payment failed.
        if (response.Data != null)
            _transactionResponseHandler.ShowResponse(response.Data.Status);
        SetLoadOverlay.Invoke(false);
        // Called with every pay result, succeeded or failed.
        OnRequestCompleted.Invoke(response);
    }
}
