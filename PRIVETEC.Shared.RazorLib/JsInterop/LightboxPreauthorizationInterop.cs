/*
 * Runs a card preauthorization through a browser lightbox and folds the approved transaction back
 * into client state. Initiate stores the request and the two callbacks, asks the lightbox service
 * for a preauthorization token, and on success opens the script-side payment dialog with a
 * reference to this object. The script later calls OnApproved, which reads the stored request,
 * queries the server for the finished transaction and upserts it into the Fluxor transaction and
 * customer states before signalling completion. Initiate must therefore run before OnApproved,
 * since the stored request and callbacks stay unset until then.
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

public class LightboxPreauthorizationInterop
{
    private readonly IJSRuntime _jsRuntime;
    private readonly IDispatcher _dispatcher;
    private readonly ILightboxService _lightboxService;
    private readonly ITransactionService _transactionService;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly ITransactionResponseHandler _transactionResponseHandler;

    private readonly IState<TransactionState> _transactionState;
    private readonly IState<CustomerState> _customerState;

    public LightboxPreauthorizationInterop(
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
    /// Set by Initiate and read by OnApproved; they are null until Initiate has run.
    /// </summary>
    private LightboxTokenRequest LightboxTokenRequest { get; set; } = null!;
    private Action<bool> OnRequestCompleted { get; set; } = null!;
    private Action<bool> SetLoadOverlay { get; set; } = null!;

    private DotNetObjectReference<LightboxPreauthorizationInterop>? _componentRef;

    public async Task<HttpResult<string>> Initiate(
        LightboxTokenRequest request,
        Action<bool> onRequestCompleted,
        Action<bool> setLoadOverlay)
    {
        LightboxTokenRequest = request;
        OnRequestCompleted = onRequestCompleted;
        SetLoadOverlay = setLoadOverlay;
        
        var response = await _lightboxService.Preauthorize(request);
        // Only failures reach the user here; a successful token request stays silent.
        _snackbarErrorHandler.ShowResult(response, showSuccess: false);
        if (!response.Succeeded)
            return response;
        
        _componentRef = DotNetObjectReference.Create(this);
        // The object reference lets the script call the JSInvokable method below; the token string
        // in response.Data is passed along with the request.
        await _jsRuntime.InvokeVoidAsync("LightboxInterop.openPayment", _componentRef, request, response.Data);
        return response;
    }

    [JSInvokable("OnTxnApproved")]
    public async Task OnApproved(GenerateConvergeTokenResponse tokenResponse)
    {
        // The outcome is parsed from the result message, and anything but Approved ends the flow
        // right after the snackbar.
        var status = tokenResponse.ResultMessage.TransactionStatus();
        _transactionResponseHandler.ShowResponse(status);
        if (status != TransactionResponseStatus.Approved)
            return;
        
        SetLoadOverlay.Invoke(true);
        var request = new QueryTransactionsRequest
        {
            TerminalPId = LightboxTokenRequest.TerminalPId,
            TransactionId = tokenResponse.TransactionId
        };
        // The overlay covers the query that fetches the stored transaction by terminal and
        // transaction id; only the first match is used.
        var queryResponse = await _transactionService.Query(request);
        var transaction = queryResponse.Data?.FirstOrDefault();
        SetLoadOverlay.Invoke(false);
        
        // With no transaction found, OnRequestCompleted is not called.
        if (transaction is null)
            return;
        
        Func<ITransaction, bool> comparison = x => x.TransactionId == transaction?.TransactionId;
        
        if (_transactionState.Value.Transactions is not null)
        {
            // Update transaction state
            var transactions = _transactionState.Value.Transactions.Upsert(comparison, transaction);
            _dispatcher.Dispatch(new UpdateTransactionsAction(transactions));
        }
        
        // Customer transactions are touched only when the customer on screen is the one this
        // payment was for and their list is loaded.
        if (_customerState.Value.SelectedCustomer?.PublicId == LightboxTokenRequest.CustomerPId && _customerState.Value.Transactions is not null)
        {
            // Update customer transactions state
            var customerTransactions = _customerState.Value.Transactions.Upsert(comparison, transaction);
            _dispatcher.Dispatch(new UpdateCustomerTransactionsAction(customerTransactions));
        }
        
        OnRequestCompleted.Invoke(true);
    }
}
