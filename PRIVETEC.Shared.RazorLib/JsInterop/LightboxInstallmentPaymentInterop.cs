/*
 * Collects a card token through a JS lightbox and then creates an installment payment with it,
 * adding the result to Fluxor state. Initiate stores the request and callbacks, builds a token
 * request from the payment request, fetches a token and opens the JS installment view with a
 * reference to this instance. JS calls OnApproved through that reference. OnApproved puts the
 * returned token on the stored request, adds the payment on the server and appends it to the
 * loaded lists.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Installment;
using PRIVETEC.Shared.Client.Merchant.Lightbox;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Installment;
using PRIVETEC.Shared.Client.Store.Store.Merchant.InstallmentPaymentCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.InstallmentPaymentCase.Actions;
using PRIVETEC.Shared.Merchant.Installment;
using PRIVETEC.Shared.Merchant.Lightbox;
using PRIVETEC.Shared.Models;
using Fluxor;
using Microsoft.JSInterop;

namespace PRIVETEC.Shared.RazorLib.JsInterop;

public class LightboxInstallmentPaymentInterop
{
    public LightboxInstallmentPaymentInterop(
        IJSRuntime jsRuntime,
        IDispatcher dispatcher,
        ILightboxService lightboxService,
        IInstallmentService installmentPaymentService,
        ISnackbarErrorHandler snackbarErrorHandler,
        IState<InstallmentPaymentState> installmentPaymentState,
        IState<CustomerState> customerState)
    {
        _jsRuntime = jsRuntime;
        _dispatcher = dispatcher;
        _lightboxService = lightboxService;
        _installmentPaymentService = installmentPaymentService;
        _snackbarErrorHandler = snackbarErrorHandler;
        _installmentPaymentState = installmentPaymentState;
        _customerState = customerState;
    }

    /// <summary>
    /// Stored by Initiate; OnApproved writes the token onto it and sends it to the server.
    /// </summary>
    private CreateInstallmentPaymentRequest Request { get; set; }
    private Action<HttpResult<InstallmentPayment>> OnRequestCompleted { get; set; }
    private Action<bool> SetLoadOverlay { get; set; }

    private readonly IJSRuntime _jsRuntime;
    private readonly IDispatcher _dispatcher;
    private readonly ILightboxService _lightboxService;
    private readonly IInstallmentService _installmentPaymentService;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IState<InstallmentPaymentState> _installmentPaymentState;
    private readonly IState<CustomerState> _customerState;
    private DotNetObjectReference<LightboxInstallmentPaymentInterop>? _componentRef;

    public async Task<HttpResult<string>> Initiate(
        CreateInstallmentPaymentRequest request,
        Action<HttpResult<InstallmentPayment>> onRequestCompleted,
        Action<bool> setLoadOverlay)
    {
        Request = request;
        OnRequestCompleted = onRequestCompleted;
        SetLoadOverlay = setLoadOverlay;

        // The lightbox token request is derived from the installment request instead of being
        // passed in separately.
        var tokenRequest = request.TokenRequest();
        var response = await _lightboxService.Token(tokenRequest);

        _snackbarErrorHandler.ShowResult(response);

        if (!response.Succeeded)
            return response;

        _componentRef = DotNetObjectReference.Create(this);
        await _jsRuntime.InvokeVoidAsync("LightboxInterop.openInstallment", _componentRef, request, response.Data);

        return response;
    }

    [JSInvokable("OnInstallmentApproved")]
    public async Task OnApproved(GenerateConvergeTokenResponse tokenResponse)
    {
        // The overlay covers the server call and is cleared before the callback runs.
        SetLoadOverlay.Invoke(true);

        // The token from JS becomes the request's token, and the payment is added in one server
        // call.
        Request.Token = tokenResponse.Token;
        var response = await _installmentPaymentService.Add(Request);
        _snackbarErrorHandler.ShowResult(response, "Installment Payment Added", true);

        SetLoadOverlay.Invoke(false);

        // The caller gets the result, failed or not, before any state is updated.
        OnRequestCompleted.Invoke(response);

        if (response.Succeeded && _installmentPaymentState.Value.InstallmentPayments is not null)
        {
            // The result data is added only when the add succeeded.
            _installmentPaymentState.Value.InstallmentPayments?.Add(response.Data);
            // The list held in state is added to in place, and that same list instance is what
            // gets dispatched.
            _dispatcher.Dispatch(
                new UpdateInstallmentPaymentsAction(_installmentPaymentState.Value.InstallmentPayments));
        }


        // The customer's list changes only after a successful add, when the selected customer is
        // the one the payment was made for and its list is loaded.
        if (response.Succeeded && _customerState.Value.SelectedCustomer?.PublicId == Request.CustomerPId &&
            _customerState.Value.InstallmentPayments is not null)
        {
            _customerState.Value.InstallmentPayments?.Add(response.Data);
            _dispatcher.Dispatch(
                new UpdateCustomerInstallmentPaymentsAction(_customerState.Value.InstallmentPayments));
        }
    }
}
