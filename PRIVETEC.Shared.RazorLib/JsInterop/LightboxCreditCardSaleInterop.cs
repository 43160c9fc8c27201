/*
 * Runs a card sale through a JS lightbox and merges the approved transaction into Fluxor state.
 * Initiate stores the request and the two callbacks, asks the lightbox service for a sale token,
 * and opens the JS payment with a reference to this instance. JS calls OnApproved through that
 * reference. OnApproved shows the status, and for an approved sale looks the transaction up by
 * terminal and id, upserts it into the transaction list and the selected customer's list, then
 * reports completion.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Lightbox;
using PRIVETEC.Shared.Client.Merchant.Transactions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Transaction;
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase.Actions;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant;
using PRIVETEC.Shared.Merchant.Lightbox;
using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.Models;
using Fluxor;
using Microsoft.JSInterop;

namespace PRIVETEC.Shared.RazorLib.JsInterop;

public class LightboxCreditCardSaleInterop
{
    public LightboxCreditCardSaleInterop(
        IJSRuntime jsRuntime,
        IDispatcher dispatcher,
        ILightboxService lightboxService,
        ITransactionService transactionService,
        ISnackbarErrorHandler snackbarErrorHandler,
        ITransactionResponseHandler transactionResponseHandler,
        IState<TransactionState> transactionState,
        IState<CustomerState> customerState)
    {
        _jsRuntime = jsRuntime;
        _dispatcher = dispatcher;
        _lightboxService = lightboxService;
        _transactionService = transactionService;
        _snackbarErrorHandler = snackbarErrorHandler;
        _transactionResponseHandler = transactionResponseHandler;
        _transactionState = transactionState;
        _customerState = customerState;
    }

    /// <summary>
    /// Kept from Initiate because OnApproved needs its TerminalPId and CustomerPId.
    /// </summary>
    private LightboxTokenRequest? LightboxTokenRequest { get; set; }
    private Action<bool>? OnRequestCompleted { get; set; }
    private Action<bool>? SetLoadOverlay { get; set; }

    private readonly IJSRuntime _jsRuntime;
    private readonly IDispatcher _dispatcher;
    private readonly ILightboxService _lightboxService;
    private readonly ITransactionService _transactionService;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly ITransactionResponseHandler _transactionResponseHandler;
    private readonly IState<TransactionState> _transactionState;
    private readonly IState<CustomerState> _customerState;
    /// <summary>
    /// The reference handed to JS, through which OnTxnApproved reaches this instance.
    /// </summary>
    private DotNetObjectReference<LightboxCreditCardSaleInterop>? _componentRef;

    public async Task<HttpResult<string>> Initiate(
        LightboxTokenRequest request,
        Action<bool> onRequestCompleted,
        Action<bool> setLoadOverlay)
    {
        LightboxTokenRequest = request;
        OnRequestCompleted = onRequestCompleted;
        SetLoadOverlay = setLoadOverlay;

        var response = await _lightboxService.Sale(request);
        // The result goes to the snackbar handler whether or not it succeeded.
        _snackbarErrorHandler.ShowResult(response);
        if (!response.Succeeded)
            return response;

        _componentRef = DotNetObjectReference.Create(this);
        await _jsRuntime.InvokeVoidAsync("LightboxInterop.openPayment", _componentRef, request, response.Data);

        return response;
    }

    [JSInvokable("OnTxnApproved")]
    public async Task OnApproved(GenerateConvergeTokenResponse tokenResponse)
    {
        var response = tokenResponse.ResultMessage.TransactionStatus();
        _transactionResponseHandler.ShowResponse(response);

        // Any status other than Approved ends here after being shown, without the overlay and
        // without calling OnRequestCompleted.
        if (response != TransactionResponseStatus.Approved)
        {
            return;
        }

        SetLoadOverlay.Invoke(true);

        var queryTransactionRequest = new QueryTransactionsRequest
        {
            TerminalPId = LightboxTokenRequest.TerminalPId,
            TransactionId = tokenResponse.TransactionId
        };

        var result = await _transactionService.Query(queryTransactionRequest);
        // Only the first row of the query is used; a null Data yields a null transaction.
        var transaction = result.Data?.FirstOrDefault();

        // The overlay is cleared before the null check, so it is turned off even when no
        // transaction is found.
        SetLoadOverlay.Invoke(false);

        if (transaction is null)
            return;

        // Matches list entries by TransactionId; Upsert uses it to find the entry for this
        // transaction.
        var isCandidate = (ITransaction x) => x.TransactionId == transaction?.TransactionId;

        // Update transactions state
        if (_transactionState.Value.Transactions is not null)
        {
            // The list Upsert returns is dispatched (a new one when the loaded list is empty) so
            // subscribers see the update.
            _dispatcher.Dispatch(new UpdateTransactionsAction(_transactionState.Value.Transactions.Upsert(isCandidate, transaction)));
        }


        // The customer's list is updated only when the customer selected now is the one the sale
        // was made for and that list is loaded.
        if (_customerState.Value.SelectedCustomer?.PublicId == LightboxTokenRequest.CustomerPId &&
            _customerState.Value.Transactions is not null)
        {
            _dispatcher.Dispatch(new UpdateCustomerTransactionsAction(_customerState.Value.Transactions.Upsert(isCandidate, transaction)));
        }

        // Reached only for an approved sale whose transaction the query returned, and it always
        // passes true.
        OnRequestCompleted.Invoke(true);
    }
}
