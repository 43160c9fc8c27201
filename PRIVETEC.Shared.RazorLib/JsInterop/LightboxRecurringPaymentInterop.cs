/*
 * Sets up a recurring payment by tokenizing card details in a browser lightbox and then creating
 * the subscription on the server. Initiate stores the request and callbacks, derives a token
 * request from it, and on success opens the script-side recurring dialog with a reference to this
 * object. When the script calls back with a token, InvoiceApproved writes that token into the
 * stored request, submits it, reports the outcome and appends the new subscription to the loaded
 * recurring-payment lists in Fluxor state.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Lightbox;
using PRIVETEC.Shared.Client.Merchant.Recurring;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Recurring;
using PRIVETEC.Shared.Client.Store.Store.Merchant.RecurringPaymentCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.RecurringPaymentCase.Actions;
using PRIVETEC.Shared.Merchant.Lightbox;
using PRIVETEC.Shared.Merchant.Recurring;
using PRIVETEC.Shared.Models;
using Fluxor;
using Microsoft.JSInterop;

namespace PRIVETEC.Shared.RazorLib.JsInterop;

public class LightboxRecurringPaymentInterop
{
    private readonly IJSRuntime _jsRuntime;
    private readonly IDispatcher _dispatcher;
    private readonly ILightboxService _lightboxService;
    private readonly IRecurringService _recurringPaymentService;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;

    private readonly IState<RecurringPaymentState> _recurringPaymentState;
    private readonly IState<CustomerState> _customerState;

    public LightboxRecurringPaymentInterop(
        IJSRuntime jsRuntime, 
        IDispatcher dispatcher, 
        ILightboxService lightboxService, 
        IRecurringService recurringPaymentService,
        ISnackbarErrorHandler snackbarErrorHandler,
        IState<RecurringPaymentState> recurringPaymentState,
        IState<CustomerState> customerState)
    {
        _jsRuntime = jsRuntime;
        _dispatcher = dispatcher;
        _lightboxService = lightboxService;
        _recurringPaymentService = recurringPaymentService;
        _snackbarErrorHandler = snackbarErrorHandler;

        _recurringPaymentState = recurringPaymentState;
        _customerState = customerState;
    }

    /// <summary>
    /// Filled by Initiate for the later script callback; unset until then.
    /// </summary>
    private CreateRecurringPaymentRequest Request { get; set; } = null!;
    private Action<HttpResult<RecurringPayment>> OnRequestCompleted { get; set; } = null!;
    private Action<bool> SetLoadOverlay { get; set; } = null!;
    
    private DotNetObjectReference<LightboxRecurringPaymentInterop>? _componentRef;

    public async Task<HttpResult<string>> Initiate(
        CreateRecurringPaymentRequest request,
        Action<HttpResult<RecurringPayment>> onRequestCompleted,
        Action<bool> setLoadOverlay)
    {
        Request = request;
        OnRequestCompleted = onRequestCompleted;
        SetLoadOverlay = setLoadOverlay;
        
        var tokenRequest = request.TokenRequest();
        var response = await _lightboxService.Token(tokenRequest);
        // Errors are shown, a successful tokenization is not.
        _snackbarErrorHandler.ShowResult(response, showSuccess: false);
        if (!response.Succeeded)
            return response;
        
        _componentRef = DotNetObjectReference.Create(this);
        await _jsRuntime.InvokeVoidAsync("LightboxInterop.openRecurring", _componentRef, request, response.Data);
        return response;
    }

    /// <summary>
    /// Unlike the preauthorization flow, no status is checked here; any callback goes on to create
    /// the subscription.
    /// </summary>
    [JSInvokable("OnRecurringApproved")]
    public async Task InvoiceApproved(GenerateConvergeTokenResponse tokenResponse)
    {
        SetLoadOverlay.Invoke(true);
        // The stored request is changed in place so the submitted request carries the card token
        // from the lightbox.
        Request.Token = tokenResponse.Token;
        var response = await _recurringPaymentService.Add(Request);
        _snackbarErrorHandler.ShowResult(response, "Subscription Added");
        SetLoadOverlay.Invoke(false);
        // The caller gets the response whether or not the add succeeded, before any state update.
        OnRequestCompleted.Invoke(response);
        if (!response.Succeeded)
            return;
        
        if (_recurringPaymentState.Value.RecurringPayments is not null)
        {
            // Appends to the list held in state and dispatches that same list so subscribers are
            // notified.
            _recurringPaymentState.Value.RecurringPayments?.Add(response.Data);
            _dispatcher.Dispatch(new UpdateRecurringPaymentsAction(_recurringPaymentState.Value.RecurringPayments));
        }
        
        // The customer's list is only updated when the selected customer matches the request's
        // customer and that list is loaded.
        if (_customerState.Value.SelectedCustomer?.PublicId == Request.CustomerPId && _customerState.Value.RecurringPayments is not null)
        {
            _customerState.Value.RecurringPayments?.Add(response.Data);
            _dispatcher.Dispatch(new UpdateCustomerRecurringPaymentsAction(_customerState.Value.RecurringPayments));
        }
    }
}
