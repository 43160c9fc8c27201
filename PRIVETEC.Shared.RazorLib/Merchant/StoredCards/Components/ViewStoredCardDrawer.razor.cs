/*
 * Drives a side drawer that shows one stored card and lets the user edit or delete it, or use it
 * to run a sale or a preauthorization, or to set up a recurring or installment payment. OpenDrawer
 * sets the card, and the drawer counts as open while a card is held. Each mode is on while its
 * request object exists, and that request is built from the current card when the mode is switched
 * on. Each submit method checks its request and a role, shows a loading overlay around the service
 * call and reports the result. On success it pushes the changed data into the Fluxor stores, and
 * into the customer store too when CustomerRequest is set.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using MudBlazor;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Installment;
using PRIVETEC.Shared.Client.Merchant.Preauth;
using PRIVETEC.Shared.Client.Merchant.Recurring;
using PRIVETEC.Shared.Client.Merchant.StoredCards;
using PRIVETEC.Shared.Client.Merchant.Transactions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Installment;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Recurring;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.StoredCards;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Transaction;
using PRIVETEC.Shared.Client.Store.Store.Merchant.InstallmentPaymentCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.InstallmentPaymentCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.RecurringPaymentCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.RecurringPaymentCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.StoredCardCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.StoredCardCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase.Actions;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Installment;
using PRIVETEC.Shared.Merchant.Preauth;
using PRIVETEC.Shared.Merchant.Recurring;
using PRIVETEC.Shared.Merchant.StoredCards;
using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.RazorLib.Merchant.Recurring.Forms;
using PRIVETEC.Shared.RazorLib.Merchant.StoredCards.Forms;
using PRIVETEC.Shared.RazorLib.Merchant.Transactions.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Fluxor;
using System.ComponentModel.DataAnnotations;
using TransactionType = PRIVETEC.Shared.Enums.Converge.TransactionType;

namespace PRIVETEC.Shared.RazorLib.Merchant.StoredCards.Components;

public partial class ViewStoredCardDrawer : ComponentBase
{
    #region Injected Services

    [Inject]
    private IState<RecurringPaymentState> RecurringPaymentState { get; set; } = null!;

    [Inject]
    private IState<InstallmentPaymentState> InstallmentPaymentState { get; set; } = null!;

    [Inject]
    private IState<TransactionState> TransactionState { get; set; } = null!;

    [Inject]
    private IState<CustomerState> CustomerState { get; set; } = null!;

    [Inject]
    private IState<StoredCardState> StoredCardState { get; set; } = null!;

    [Inject]
    private ITransactionResponseHandler TransactionResponseHandler { get; set; } = null!;

    [Inject]
    private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;

    [Inject]
    private IRecurringService RecurringService { get; set; } = null!;

    [Inject]
    private IInstallmentService InstallmentService { get; set; } = null!;

    [Inject]
    private IPreauthService PreauthService { get; set; } = null!;

    [Inject]
    private ICreditCardService CreditCardService { get; set; } = null!;

    [Inject]
    private IStoredCardService StoredCardService { get; set; } = null!;

    [Inject]
    private IDialogService DialogService { get; set; } = null!;

    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;

    #endregion

    #region Cascading Paramters

    [CascadingParameter]
    public AuthenticationState AuthState { get; set; } = null!;
    
    /// <summary>
    /// When true, the drawer is hosted in a customer context, and every successful change is also
    /// dispatched to the customer store, not just to the matching general store.
    /// </summary>
    [CascadingParameter(Name="CustomerRequest")]
    public bool CustomerRequest { get; set; }

    #endregion

    #region Parameters

    /// <summary>
    /// Backing field for RequestType; it stays null until Sale or Preauth is picked.
    /// </summary>
    private TransactionType? _requestType;
    private bool _transactionMode;

    private StoredCard? StoredCard { get; set; }
    private UpdateStoredCardRequest? UpdateRequest { get; set; }

    private CreditCardSaleRequest? SaleRequest { get; set; }
    private PreauthorizeRequest? PreauthorizeRequest { get; set; }
    private CreateRecurringPaymentRequest? AddRecurringRequest { get; set; }
    private CreateInstallmentPaymentRequest? AddInstallmentRequest { get; set; }

    private bool LoadingData { get; set; }
    private bool LoadOverlay { get; set; }

    /// <summary>
    /// Choosing a type builds only the matching request from the current card and clears the other,
    /// so at most one of SaleRequest and PreauthorizeRequest is set. For example, setting Preauth
    /// leaves SaleRequest null and builds PreauthorizeRequest. Setting null clears both without
    /// reading StoredCard, so it still works after the card has been cleared.
    /// </summary>
    private TransactionType? RequestType
    {
        get => _requestType;
        set
        {
            _requestType = value;

            SaleRequest = (_requestType == TransactionType.Sale) ? StoredCard.CreditCardSaleRequest() : null;
            PreauthorizeRequest = (_requestType == TransactionType.Preauth) ? StoredCard.PreauthorizeRequest() : null;
        }
    }

    /// <summary>
    /// The two types offered for a transaction; the elements are nullable to match RequestType.
    /// </summary>
    private readonly List<TransactionType?> _transactionTypes = new()
    {
        TransactionType.Sale,
        TransactionType.Preauth
    };

    /// <summary>
    /// Open state is derived from StoredCard. Assigning true changes nothing. Assigning false
    /// clears the card first and then turns every mode off, which drops all pending requests;
    /// switching a mode off never reads the card, so this order works with the card already null.
    /// </summary>
    public bool IsOpen
    {
        get => StoredCard is not null;
        set
        {
            if(value)
                return;
            
            StoredCard = null;
            EditMode = false;
            TransactionMode = false;
            RecurringMode = false;
            InstallmentMode = false;
        }
    }

    /// <summary>
    /// Edit mode is on exactly while UpdateRequest exists. Switching it on builds a fresh request
    /// from the current card, which discards any earlier unsaved edits.
    /// </summary>
    private bool EditMode
    {
        get => UpdateRequest is not null;
        set => UpdateRequest = value ? StoredCard.UpdateStoredCardRequest() : null;
    }
    
    /// <summary>
    /// Unlike the other modes, transaction mode keeps its own flag, because it is on before any
    /// request exists; a request appears only once RequestType is chosen. Switching it off clears
    /// both requests and the chosen type.
    /// </summary>
    private bool TransactionMode
    {
        get => _transactionMode;
        set
        {
            _transactionMode = value;
            
            if(value)
                return;

            SaleRequest = null;
            PreauthorizeRequest = null;
            RequestType = default;
        }
    }

    /// <summary>
    /// Recurring and installment modes follow the EditMode pattern: the presence of the request is
    /// the mode, and switching on rebuilds the request from the card.
    /// </summary>
    private bool RecurringMode
    {
        get => AddRecurringRequest is not null;
        set => AddRecurringRequest = value ? StoredCard.CreateRecurringRequest() : null;
    }

    private bool InstallmentMode
    {
        get => AddInstallmentRequest is not null;
        set => AddInstallmentRequest = value ? StoredCard.CreateInstallmentRequest() : null;
    }
    #endregion

    /// <summary>
    /// StoredCard is set first, so IsOpen already reads true and the IsOpen assignment leaves the
    /// state unchanged. StateHasChanged requests a re-render so the drawer shows the new card.
    /// </summary>
    public void OpenDrawer(StoredCard storedCard)
    {
        StoredCard = storedCard;
        IsOpen = true;
        StateHasChanged();
    }

    private async Task UpdateStoredCard()
    {
        if(UpdateRequest is null)
            return;
        
        // A missing role ends the method silently, with no message shown.
        if(!AuthState.User.IsInRole(AuthRole.UpdateStoredCard))
            return;
        
        // The overlay is raised and rendered before the await so it stays visible during the call.
        // It is lowered whatever the outcome, before the success check.
        LoadOverlay = true;
        StateHasChanged();
        
        var result = await StoredCardService.Update(UpdateRequest);
        SnackbarErrorHandler.ShowResult(result, "Stored Card Updated");
        
        LoadOverlay = false;
        StateHasChanged();
        
        if(!result.Succeeded)
            return;

        // The card returned by the service replaces the shown card, so later modes build their
        // requests from the updated data.
        StoredCard = result.Data!;

        // The general stored card store is updated every time, and the customer store only in a
        // customer context.
        if(CustomerRequest)
            Dispatcher.Dispatch(new UpdateCustomerStoredCardAction(result.Data!));
        
        Dispatcher.Dispatch(new UpdateStoredCardAction(result.Data!));
        // Edit mode is left only on success, so a failed update keeps the form and the values
        // already entered.
        EditMode = false;
    }
    
    private void ConfirmDelete()
    {
        if(StoredCard is null)
            return;

        // Delete is passed as the dialog's submit callback, so nothing is removed here.
        // Verification carries the card's public id, which the message asks the user to type back.
        var parameters = new DialogParameters();
        parameters.Add("SubmitActionAsync", new Func<Task>(Delete));
        parameters.Add("SubmitColor", Color.Error);
        parameters.Add("Verification", StoredCard.PublicId.ToString()!);
        parameters.Add("ConfirmButtonText", "Delete Card");
        parameters.Add("Title", $"Delete Card");
        parameters.Add("Message1", "Confirm deletion");
        parameters.Add("Message2", $"Enter the card id below and confirm if you are sure you want to delete card {StoredCard.MaskedCard}. This action cannot be reversed.");
        parameters.Add("Message3", $"CardToken Id: {StoredCard.PublicId}");
        
        DialogService.Show<ConfirmDialog>("", parameters);
    }
    
    private async Task Delete()
    {
        if(StoredCard is null)
            return;
        
        if(!AuthState.User.IsInRole(AuthRole.DeleteStoredCard))
            return;
        
        LoadOverlay = true;
        StateHasChanged();
        
        // The card is identified by its public id together with its terminal's id.
        var request = new DeleteStoredCardRequest(StoredCard.PublicId, StoredCard.TerminalPId);
        var result = await StoredCardService.Delete(request);
        SnackbarErrorHandler.ShowResult(result, "Stored Card Deleted");
        
        LoadOverlay = false;
        StateHasChanged();
        
        if(!result.Succeeded)
            return;
        
        // Both new lists are worked out before IsOpen is set to false, because their predicates
        // read StoredCard.PublicId and StoredCard is cleared there. If a store holds no list, null
        // is dispatched for it.
        var customerStoredCards = CustomerRequest ? CustomerState.Value.StoredCards?.Delete(x => x.PublicId == StoredCard.PublicId) : null;
        var storedCards = StoredCardState.Value.StoredCards?.Delete(x=> x.PublicId == StoredCard.PublicId);

        if(CustomerRequest)
            Dispatcher.Dispatch(new UpdateCustomerStoredCardsAction(customerStoredCards));
        
        Dispatcher.Dispatch(new UpdateStoredCardsAction(storedCards));

        // After a successful delete, closing the drawer clears the card and every mode.
        IsOpen = false;
        StateHasChanged();
    }
    
    private async Task SubmitSale()
    {
        if(SaleRequest is null)
            return;
        
        if(!AuthState.User.IsInRole(AuthRole.StartTransaction))
            return;
        
        LoadOverlay = true;
        StateHasChanged();
        
        var result = await CreditCardService.Sale(SaleRequest);
        SnackbarErrorHandler.ShowResult(result);
        TransactionResponseHandler.ShowResponse(result.Data!, true);

        LoadOverlay = false;
        StateHasChanged();
        
        if(!result.Succeeded)
            return;
        
        // The new transaction is appended to the lists already held in state, and those same list
        // objects are dispatched. A null list is skipped by the null-conditional Add and
        // dispatched as null.
        var customerTransactions = CustomerRequest ? CustomerState.Value.Transactions: null;
        var transactions = TransactionState.Value.Transactions;
        
        customerTransactions?.Add(result.Data!);
        transactions?.Add(result.Data!);
        
        if(CustomerRequest)
            Dispatcher.Dispatch(new UpdateCustomerTransactionsAction(customerTransactions)); 

        Dispatcher.Dispatch(new UpdateTransactionsAction(transactions));
        
        // Leaving transaction mode clears the type and both requests, ready for the next
        // transaction.
        TransactionMode = false;
    }
    
    /// <summary>
    /// Same flow as SubmitSale, but through the preauthorization service; the resulting transaction
    /// goes into the same transaction lists.
    /// </summary>
    private async Task SubmitAuth()
    {
        if(PreauthorizeRequest is null)
            return;
        
        if(!AuthState.User.IsInRole(AuthRole.StartTransaction))
            return;
        
        LoadOverlay = true;
        StateHasChanged();
        
        var result = await PreauthService.Preauthorize(PreauthorizeRequest);
        SnackbarErrorHandler.ShowResult(result);
        TransactionResponseHandler.ShowResponse(result.Data!, true);

        LoadOverlay = false;
        StateHasChanged();
        
        if(!result.Succeeded)
            return;
        
        var customerTransactions = CustomerRequest ? CustomerState.Value.Transactions: null;
        var transactions = TransactionState.Value.Transactions;
        
        customerTransactions?.Add(result.Data!);
        transactions?.Add(result.Data!);
        
        if(CustomerRequest)
            Dispatcher.Dispatch(new UpdateCustomerTransactionsAction(customerTransactions)); 
        
        Dispatcher.Dispatch(new UpdateTransactionsAction(transactions));
        
        TransactionMode = false;
    }

    /// <summary>
    /// Follows the SubmitSale pattern under the CreateRecurring role. On success the new recurring
    /// payment is appended to the recurring lists and recurring mode is left.
    /// </summary>
    private async Task AddRecurring()
    {
        if(AddRecurringRequest is null)
            return;
        
        if(!AuthState.User.IsInRole(AuthRole.CreateRecurring))
            return;

        LoadOverlay = true;
        StateHasChanged();

        var result = await RecurringService.Add(AddRecurringRequest);
        SnackbarErrorHandler.ShowResult(result, "Recurring Payment Added");
        
        LoadOverlay = false;
        StateHasChanged();
        
        if(!result.Succeeded)
            return;
        
        var customerRecurringPayments = CustomerRequest ? CustomerState.Value.RecurringPayments: null;
        var recurringPayments = RecurringPaymentState.Value.RecurringPayments;

        customerRecurringPayments?.Add(result.Data!);
        recurringPayments?.Add(result.Data!);
        
        if(CustomerRequest)
            Dispatcher.Dispatch(new UpdateCustomerRecurringPaymentsAction(customerRecurringPayments));
        
        Dispatcher.Dispatch(new UpdateRecurringPaymentsAction(recurringPayments));
        
        RecurringMode = false;
    }
    
    /// <summary>
    /// Follows the same pattern under the CreateInstallment role. On success the new installment
    /// payment is appended to the installment lists and installment mode is left.
    /// </summary>
    private async Task AddInstallment()
    {
        if(AddInstallmentRequest is null)
            return;
        
        if(!AuthState.User.IsInRole(AuthRole.CreateInstallment))
            return;
        
        LoadOverlay = true;
        StateHasChanged();

        var result = await InstallmentService.Add(AddInstallmentRequest);
        SnackbarErrorHandler.ShowResult(result, "Installment Payment Added");
        
        LoadOverlay = false;
        StateHasChanged();
        
        if(!result.Succeeded)
            return;
        
        var customerInstallmentPayments = CustomerRequest ? CustomerState.Value.InstallmentPayments: null;
        var installmentPayments = InstallmentPaymentState.Value.InstallmentPayments;
        
        customerInstallmentPayments?.Add(result.Data!);
        installmentPayments?.Add(result.Data!);

        if(CustomerRequest)
            Dispatcher.Dispatch(new UpdateCustomerInstallmentPaymentsAction(customerInstallmentPayments));
        
        Dispatcher.Dispatch(new UpdateInstallmentPaymentsAction(installmentPayments));
        
        InstallmentMode = false;
    }

    /// <summary>
    /// Returns the drawer from transaction mode to the card view, with no type chosen and no
    /// pending request.
    /// </summary>
    private async Task CancelSale()
    {
        RequestType = default;
        SaleRequest = null;
        PreauthorizeRequest = null;
        
        TransactionMode = false;
    }
    
    /// <summary>
    /// Dropping the request is all it takes to leave recurring mode; nothing is sent to the
    /// service.
    /// </summary>
    private async Task CancelRecurring()
    {
        RecurringMode = false;
    }
    
    /// <summary>
    /// Leaves installment mode by dropping its request; any values entered are discarded.
    /// </summary>
    private async Task CancelInstallment()
    {
        InstallmentMode = false;
    }
}
