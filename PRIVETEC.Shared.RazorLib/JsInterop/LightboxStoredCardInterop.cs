/*
 * Initiate saves the token request and both callbacks, asks the lightbox service for a card token
 * and, only when that succeeds, opens the popup through the LightboxInterop.openCardToken script
 * with a reference to this instance. The script later calls OnApproved, which saves the card
 * through the stored-card service, shows the result and adds the returned card to any
 * already-loaded global and selected-customer lists, dispatching an update action for each. The
 * properties that Initiate writes are read in the callback, so Initiate must finish before the
 * popup can report back.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Lightbox;
using PRIVETEC.Shared.Client.Merchant.StoredCards;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.StoredCards;
using PRIVETEC.Shared.Client.Store.Store.Merchant.StoredCardCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.StoredCardCase.Actions;
using PRIVETEC.Shared.Merchant.Lightbox;
using PRIVETEC.Shared.Merchant.StoredCards;
using PRIVETEC.Shared.Models;
using Fluxor;
using Microsoft.JSInterop;

namespace PRIVETEC.Shared.RazorLib.JsInterop;

/// <summary>
/// Opens the hosted card popup to tokenize a card and saves it as a stored card for the requested
/// customer.
/// </summary>
public class LightboxStoredCardInterop
{
    private readonly IJSRuntime _jsRuntime;
    private readonly IDispatcher _dispatcher;
    private readonly ILightboxService _lightboxService;
    private readonly IStoredCardService _storedCardService;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;

    private readonly IState<StoredCardState> _storedCardState;
    private readonly IState<CustomerState> _customerState;

    public LightboxStoredCardInterop(
        IJSRuntime jsRuntime, 
        IDispatcher dispatcher, 
        ILightboxService lightboxService, 
        IStoredCardService storedCardService,
        ISnackbarErrorHandler snackbarErrorHandler,
        IState<StoredCardState> storedCardState,
        IState<CustomerState> customerState)
    {
        _jsRuntime = jsRuntime;
        _dispatcher = dispatcher;
        _lightboxService = lightboxService;
        _storedCardService = storedCardService;
        _snackbarErrorHandler = snackbarErrorHandler;
        _storedCardState = storedCardState;
        _customerState = customerState;
    }

    /// <summary>
    /// Initialized to null with the null-forgiving operator, so OnApproved depends on Initiate
    /// having set all three first.
    /// </summary>
    private LightboxTokenRequest LightboxTokenRequest { get; set; } = null!;
    private Action<HttpResult<StoredCard>> OnRequestCompleted { get; set; } = null!;
    private Action<bool> SetLoadOverlay { get; set; } = null!;

    /// <summary>
    /// A new reference replaces this one on each successful Initiate.
    /// </summary>
    private DotNetObjectReference<LightboxStoredCardInterop>? _componentRef;

    public async Task<HttpResult<string>> Initiate(
        LightboxTokenRequest request,
        Action<HttpResult<StoredCard>> onRequestCompleted,
        Action<bool> setLoadOverlay)
    {
        LightboxTokenRequest = request;
        OnRequestCompleted = onRequestCompleted;
        SetLoadOverlay = setLoadOverlay;
        
        // A failed token response is shown as an error and returned to the caller, and no popup
        // opens.
        var response = await _lightboxService.Token(request);
        _snackbarErrorHandler.ShowResult(response, showSuccess: false);
        if (!response.Succeeded)
            return response;
        
        _componentRef = DotNetObjectReference.Create(this);
        // The script receives this instance's reference, the original request and the token string
        // from response.Data.
        await _jsRuntime.InvokeVoidAsync("LightboxInterop.openCardToken", _componentRef, request, response.Data);
        return response;
    }

    /// <summary>
    /// The popup script calls this by the name OnCardTokenApproved, and no result status is checked
    /// before the card is saved.
    /// </summary>
    [JSInvokable("OnCardTokenApproved")]
    public async Task OnApproved(GenerateConvergeTokenResponse tokenResponse)
    {
        // Built from the terminal and customer given to Initiate plus the token and card type
        // returned by the popup.
        var request = new CreateStoredCardRequest(
            LightboxTokenRequest.TerminalPId,
            LightboxTokenRequest.CustomerPId,
            tokenResponse.Token,
            tokenResponse.CardType);
        
        SetLoadOverlay.Invoke(true);
        var response = await _storedCardService.Add(request);
        _snackbarErrorHandler.ShowResult(response, "Stored Card Added");
        SetLoadOverlay.Invoke(false);
        // The caller is notified before state updates, whatever the result.
        OnRequestCompleted.Invoke(response);
        // The check is on Data rather than Succeeded, so any response without a card leaves state
        // unchanged.
        if (response.Data is null)
            return;
        
        // Only updates lists that are already loaded.
        if (_storedCardState.Value.StoredCards is not null)
        {
            // The card is appended to the list held by the current state, and that same list
            // object is then passed to the update action.
            _storedCardState.Value.StoredCards?.Add(response.Data);
            _dispatcher.Dispatch(new UpdateStoredCardsAction(_storedCardState.Value.StoredCards));
        }
        
        // Matches on the customer id returned by the server, so response.Data is dereferenced
        // here.
        if (_customerState.Value.SelectedCustomer?.PublicId == response.Data.CustomerPId && _customerState.Value.StoredCards is not null)
        {
            // The card is added to the customer's list object in place before that list is
            // dispatched.
            _customerState.Value.StoredCards?.Add(response.Data);
            _dispatcher.Dispatch(new UpdateCustomerStoredCardsAction(_customerState.Value.StoredCards));
        }
    }
}
