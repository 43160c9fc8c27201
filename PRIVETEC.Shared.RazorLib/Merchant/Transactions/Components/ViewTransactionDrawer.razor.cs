/*
 * A side drawer that shows one Converge transaction, refreshes it from the gateway and runs
 * follow-up actions on it: void, return, emailing a receipt, and preauth increment, complete and
 * delete. OpenDrawer sets the transaction and then calls Query, which replaces it with the
 * gateway's current record. Destructive actions first open a ConfirmDialog, which later calls back
 * into Void or Delete. Each action calls a service, shows the result in a snackbar, queries the
 * affected records again and edits the Fluxor customer and transaction lists in place before
 * dispatching them. LoadingData and LoadOverlay are shared by all of these paths and disable the
 * action buttons while a call is running.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Preauth;
using PRIVETEC.Shared.Client.Merchant.Transactions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Transaction;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase.Actions;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Merchants;
using PRIVETEC.Shared.Merchant.Preauth;
using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using Fluxor;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using PRIVETEC.Shared.RazorLib.Merchant.Transactions.Dialogs;
using PRIVETEC.Shared.RazorLib.Merchant.Transactions.Forms;

namespace PRIVETEC.Shared.RazorLib.Merchant.Transactions.Components;

/// <summary>
/// Displays the transaction details form and provides any control buttons.
/// </summary>
public partial class ViewTransactionDrawer : ComponentBase
{
    [CascadingParameter]
    public AuthenticationState AuthState { get; set; } = null!;

    /// <summary>
    /// When true, the drawer was opened from a customer's view, so single-transaction refreshes,
    /// voids and new sale records go to the customer store instead of only the general transaction
    /// store.
    /// </summary>
    [CascadingParameter(Name = "CustomerRequest")]
    public bool CustomerRequest { get; set; } = false;

    [Inject]
    private IState<CustomerState> CustomerState { get; set; } = null!;

    [Inject]
    private IState<TransactionState> TransactionState { get; set; } = null!;

    [Inject]
    private IState<MerchantTerminalState> MerchantTerminalState { get; set; } = null!;

    [Inject]
    private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;

    [Inject]
    private IPreauthService PreauthService { get; set; } = null!;

    [Inject]
    private ICreditCardService CreditCardService { get; set; } = null!;

    [Inject]
    private ITransactionService TransactionService { get; set; } = null!;

    [Inject]
    private IDialogService DialogService { get; set; } = null!;

    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;
    
    /// <summary>
    /// Selects which preauth form is active: None shows the read-only details, Increment pairs with
    /// IncrementRequest, and Complete pairs with CompleteRequest.
    /// </summary>
    private PreauthFormMode PreauthMode { get; set; } = PreauthFormMode.None;
    private enum PreauthFormMode
    {
        None,
        Increment,
        Complete
    }
    
    /// <summary>
    /// The transaction on display; Query and the preauth actions replace it with freshly queried
    /// records.
    /// </summary>
    private ConvergeTransaction? Transaction { get; set; }
    private QueryTransactionsRequest? Request { get; set; }
    
    private PreauthIncrementRequest? IncrementRequest { get; set; }
    private PreauthCompleteRequest? CompleteRequest { get; set; }
    
    /// <summary>
    /// LoadingData is true only while Query runs; LoadOverlay is true while a void, increment,
    /// complete or delete call is in flight.
    /// </summary>
    private bool LoadingData { get; set; }
    private bool LoadOverlay { get; set; } = false;
    private bool IsOpen { get; set; }

    /// <summary>
    /// Its PublicId is sent as TerminalPId on every request this drawer builds; with no selected
    /// terminal, that value is null.
    /// </summary>
    private MerchantTerminal? SelectedTerminal => MerchantTerminalState.Value.SelectedMerchantTerminal;

    /// <summary>
    /// Determines if email receipt button is enabled or not.
    /// </summary>
    public bool CanEmailReceipt
    {
        get
        {
            return Transaction?.TransactionType is TransactionType.Preauth
                   || Transaction?.TransactionType is TransactionType.Sale
                   && !LoadingData
                   && !LoadOverlay;
        }
    }

    /// <summary>
    /// Determines if the return buttons is enabled.
    /// </summary>
    public bool CanReturnTransaction
    {
        get
        {
            // With a null Transaction the pattern test fails and && short-circuits before
            // Transaction.TransactionStatus is read; only a settled sale or preauth can be
            // returned.
            return Transaction?.TransactionType is TransactionType.Sale or TransactionType.Preauth
                   && Transaction.TransactionStatus is TransactionStatus.Settled
                   && !LoadingData
                   && !LoadOverlay;
        }
    }

    /// <summary>
    /// Determines if the void transaction button is enabled.
    /// </summary>
    public bool CanVoidTransaction
    {
        get
        {
            // A void is allowed only for a transaction the gateway marks voidable (not yet settled)
            // while nothing is loading.
            return Transaction?.IsVoidable is true
                   && !LoadingData
                   && !LoadOverlay;
        }
    }


    /// <summary>
    /// Opens the drawer and sets the ConvergeTransaction to view, then reloads its latest data.
    /// </summary>
    /// <param name="transaction"></param>
    public async Task OpenDrawer(ConvergeTransaction transaction)
    {
        // Resetting to view mode first drops any increment or complete request left over from a
        // previously shown transaction.
        ViewMode();
        
        // Transaction must be set before Query, because Query matches the response against
        // Transaction's id.
        Transaction = transaction;
        IsOpen = true;

        await Query(transaction.TransactionId);

        StateHasChanged();
    }


    /// <summary>
    /// Changes the drawer to view mode, then clears the increment and complete requests.
    /// </summary>
    private void ViewMode()
    {
        PreauthMode = PreauthFormMode.None;
        IncrementRequest = null;
        CompleteRequest = null;
        StateHasChanged();
    }

    
    /// <summary>
    /// Queries the Converge api to get the most recent data on the selected transaction and displays it.
    /// </summary>
    /// <param name="transactionId"></param>
    private async Task Query(string transactionId)
    {
        // Raising LoadingData before the call keeps the return and void buttons disabled until the
        // refreshed record arrives.
        LoadingData = true;
        StateHasChanged();

        Request = new QueryTransactionsRequest();
        Request.TerminalPId = SelectedTerminal?.PublicId;
        Request.TransactionId = transactionId;

        var response = await TransactionService.Query(Request);
        SnackbarErrorHandler.ShowResult(response, null, false);

        // Matching uses the current Transaction's id rather than the parameter; these are the same
        // when called from OpenDrawer. If the response holds no matching record, Transaction
        // becomes null and the method returns below without dispatching anything.
        Transaction = response.Data?.FirstOrDefault(x => x.TransactionId == Transaction?.TransactionId);

        LoadingData = false;
        StateHasChanged();

        if (Transaction is null)
        {
            return;
        }

        // Only the store that matches where the drawer was opened gets the refreshed copy.
        if (CustomerRequest)
        {
            Dispatcher.Dispatch(new UpdateCustomerTransactionAction(Transaction));
        }
        else
        {
            Dispatcher.Dispatch(new UpdateTransactionAction(Transaction));
        }
    }


    /// <summary>
    /// Opens the confirm dialog which requires transaction id to void transaction.
    /// </summary>
    private void ConfirmVoid()
    {
        if (Transaction is null)
        {
            return;
        }

        // The string keys are bound by name to ConfirmDialog's parameters, so they must match that
        // component. Verification holds the transaction id the user has to type before the dialog
        // runs Void.
        var parameters = new DialogParameters();
        parameters.Add("SubmitActionAsync", Void);
        parameters.Add("SubmitColor", Color.Error);
        parameters.Add("Verification", Transaction.TransactionId);
        parameters.Add("ConfirmButtonText", "Void Payment");
        parameters.Add("Title", "Void Transaction");
        parameters.Add("Message1", "Confirm void");
        parameters.Add("Message2", $"Enter the transaction id below and confirm if you are sure you want to " +
                                   $"void payment for {Transaction.FullName}. This action cannot be reversed.");
        parameters.Add("Message3", $"Transaction Id: {Transaction.TransactionId}");
        DialogService.Show<ConfirmDialog>("", parameters);
    }
    

    /// <summary>
    /// Voids the transaction based on given transaction type.
    /// </summary>
    private async Task Void()
    {
        // LoadOverlay disables every action button until the gateway answers.
        LoadOverlay = true;
        StateHasChanged();

        var request = new CreditCardVoidRequest();
        request.TerminalPId = SelectedTerminal?.PublicId;
        request.TransactionId = Transaction?.TransactionId;

        var response = await CreditCardService.Void(request);
        SnackbarErrorHandler.ShowResult(response, "Transaction Voided", true);

        LoadOverlay = false;
        StateHasChanged();

        // On failure the drawer stays open, and the snackbar has already shown the error.
        if (!response.Succeeded)
        {
            return;
        }

        IsOpen = false;
        StateHasChanged();

        // The void produces its own record, so it is queried by the id in the void response. If
        // that query returns nothing, the response's own data is used instead.
        var query = new QueryTransactionsRequest();
        query.TerminalPId = request.TerminalPId;
        query.TransactionId = response.Data?.TransactionId;

        var voidResponse = await TransactionService.Query(query);
        var transaction = voidResponse.Data?.FirstOrDefault() ?? response.Data;

        Func<ITransaction, bool> filter = (x) => x.TransactionId == transaction?.TransactionId;

        if (CustomerRequest)
        {
            // The void record is upserted and every entry with the original transaction's id is
            // removed, so the list shows the void in place of the voided sale. The list held by
            // the current state is edited in place and then dispatched.
            CustomerState.Value.Transactions?.Upsert(filter, transaction);
            CustomerState.Value.Transactions?.RemoveAll(x => x.TransactionId == request.TransactionId);
            
            Dispatcher.Dispatch(new UpdateCustomerTransactionsAction(CustomerState.Value.Transactions));
        }
        else
        {
            TransactionState.Value.Transactions?.Upsert(filter, transaction);
            TransactionState.Value.Transactions?.RemoveAll(x => x.TransactionId == request.TransactionId);
            
            Dispatcher.Dispatch(new UpdateTransactionsAction(TransactionState.Value.Transactions));   
        }
    }


    /// <summary>
    /// Opens up the refund dialog.
    /// </summary>
    private void ConfirmReturn()
    {
        if (Transaction is null)
        {
            return;
        }

        var parameters = new DialogParameters();
        // CloseDrawer is passed as the refund dialog's submit callback; the dialog performs the
        // refund itself and then closes this drawer.
        parameters.Add("SubmitAction", CloseDrawer);
        parameters.Add("CustomerRequest", CustomerRequest);
        parameters.Add("Transaction", Transaction);
        
        DialogService.Show<TransactionRefundDialog>("", parameters);
    }


    /// <summary>
    /// Opens up the confirm email dialog.
    /// </summary>
    private void ConfirmEmail()
    {
        if (Transaction is null)
        {
            return;
        }

        // The receipt dialog is prefilled with the transaction's email, and it gets
        // CustomerRequest so it can update the matching store.
        var parameters = new DialogParameters();
        parameters.Add("CustomerRequest", CustomerRequest);
        parameters.Add("Transaction", Transaction);
        parameters.Add("Email", Transaction.Email);
        DialogService.Show<SendTransactionReceiptDialog>("", parameters);
    }


    /// <summary>
    /// Sets the mode to increment and generates the increment request.
    /// </summary>
    private void IncrementMode()
    {
        // CompleteRequest is cleared so that only one preauth request exists at a time. The
        // increment amount is left for the form to fill in.
        PreauthMode = PreauthFormMode.Increment;
        CompleteRequest = null;

        IncrementRequest = new PreauthIncrementRequest();
        IncrementRequest.TerminalPId = SelectedTerminal?.PublicId;
        IncrementRequest.TransactionId = Transaction?.TransactionId;
        StateHasChanged();
    }


    /// <summary>
    /// Increments the amount of the transaction.
    /// </summary>
    private async Task Increment()
    {
        // Both guards are needed because the form can be submitted after the drawer's transaction
        // has been cleared or the mode changed.
        if (IncrementRequest is null || Transaction is null)
        {
            return;
        }

        LoadOverlay = true;
        StateHasChanged();

        var response = await PreauthService.Increment(IncrementRequest);
        SnackbarErrorHandler.ShowResult(response, "Charge Added", true);

        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
        {
            return;
        }

        // The request is dropped on success, but PreauthMode stays Increment until ViewMode runs
        // below.
        IncrementRequest = null;
        StateHasChanged();

        // An increment changes the same preauth, so the original transaction id is queried again
        // for its updated totals.
        var request = new QueryTransactionsRequest();
        request.TerminalPId = SelectedTerminal?.PublicId;
        request.TransactionId = Transaction.TransactionId;

        var transactionResponse = await TransactionService.Query(request);

        var transaction = transactionResponse.Data?.FirstOrDefault();

        // If the refreshed record cannot be found, the drawer closes and both stores keep their
        // old entries.
        if (transaction is null)
        {
            IsOpen = false;
            return;
        }
        
        ViewMode();
        Transaction = transaction;

        Func<ITransaction, bool> filter = (x) => x.TransactionId == transaction.TransactionId;
        // Unlike Query and Void, an increment replaces the record in both stores whatever
        // CustomerRequest is, and dispatches both lists.
        CustomerState.Value.Transactions?.Replace(filter, transaction);
        TransactionState.Value.Transactions?.Replace(filter, transaction);
        
        Dispatcher.Dispatch(new UpdateCustomerTransactionsAction(CustomerState.Value.Transactions));
        Dispatcher.Dispatch(new UpdateTransactionsAction(TransactionState.Value.Transactions));
    }
    

    /// <summary>
    /// Sets the mode to complete and generates the complete request.
    /// </summary>
    private void CompleteMode()
    {
        PreauthMode = PreauthFormMode.Complete;

        CompleteRequest = null;
        CompleteRequest = new PreauthCompleteRequest();
        CompleteRequest.TerminalPId = SelectedTerminal?.PublicId;
        CompleteRequest.TransactionId = Transaction?.TransactionId;
        // The preauth amount defaults to the transaction's current total, or 0 when no transaction
        // is shown.
        CompleteRequest.PreauthAmount = Transaction?.TotalAmount ?? 0;
        StateHasChanged();
    }


    /// <summary>
    /// Marks the transaction as complete.
    /// </summary>
    private async Task Complete()
    {
        if (CompleteRequest is null || Transaction is null)
        {
            return;
        }

        LoadOverlay = true;
        StateHasChanged();

        var response = await PreauthService.Complete(CompleteRequest);
        SnackbarErrorHandler.ShowResult(response, "Payment Successful", true);

        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
        {
            return;
        }

        // Completing a preauth returns a new sale record; its id comes from the response and is
        // queried to get the full sale.
        var request = new QueryTransactionsRequest();
        request.TerminalPId = SelectedTerminal?.PublicId;
        request.TransactionId = response.Data?.TransactionId;

        var queryResponse = await TransactionService.Query(request);
        var saleTransaction = queryResponse.Data?.FirstOrDefault();
        ConvergeTransaction? preAuthTransaction = null;
        
        // Example: a preauth total of 100 completed for 60 as a partial shipment takes this
        // branch. The preauth is queried again by its own id and, if found, becomes the drawer's
        // Transaction and replaces its entries in both stores. Completing for the full 100 as a
        // partial shipment skips both branches.
        if (CompleteRequest.ShipmentOption is ShipmentOption.PartialShipment 
            && Transaction.TotalAmount != CompleteRequest.Amount)
        {
            var queryRequest = new QueryTransactionsRequest();
            queryRequest.TerminalPId = SelectedTerminal?.PublicId;
            queryRequest.TransactionId = Transaction.TransactionId;
            
            var queryResp = await TransactionService.Query(queryRequest);
            preAuthTransaction = queryResp.Data?.FirstOrDefault();
                
            if (preAuthTransaction is not null)
            {
                Transaction = preAuthTransaction;
        
                Func<ITransaction, bool> filter = (x) => x.TransactionId == preAuthTransaction.TransactionId;
                CustomerState.Value.Transactions?.Replace(filter, preAuthTransaction);
                TransactionState.Value.Transactions?.Replace(filter, preAuthTransaction);
            }
        }
        else if (CompleteRequest.ShipmentOption is ShipmentOption.CompleteShipment)
        {
            // A complete shipment removes entries whose id equals the completion response's
            // transaction id from both lists.
            CustomerState.Value.Transactions?.RemoveAll(x => x.TransactionId == response.Data?.TransactionId);
            TransactionState.Value.Transactions?.RemoveAll(x => x.TransactionId == response.Data?.TransactionId);
        }
        
        // The new sale is added to the customer list only for a customer drawer, but it is always
        // added to the general transaction list.
        if(saleTransaction is not null)
        {
            if (CustomerRequest)
            {
                CustomerState.Value.Transactions?.Add(saleTransaction);
            }

            TransactionState.Value.Transactions?.Add(saleTransaction);
        }
        
        // Both lists are dispatched on every successful completion, whichever branch ran above.
        Dispatcher.Dispatch(new UpdateCustomerTransactionsAction(CustomerState.Value.Transactions));
        Dispatcher.Dispatch(new UpdateTransactionsAction(TransactionState.Value.Transactions));   
        ViewMode();
        
        // The drawer stays open only when the partial-shipment branch found the updated preauth.
        // In every other case, such as a complete shipment, it closes after the sale is recorded.
        if (preAuthTransaction is null)
        {
            IsOpen = false;
        }
    }


    /// <summary>
    /// Opens the confirm dialog for deleting a preauth form. 
    /// </summary>
    private void ConfirmDelete()
    {
        if (Transaction is null)
        {
            return;
        }

        // The same confirmation dialog as ConfirmVoid is used, wired to Delete; the user must
        // again type the transaction id.
        var parameters = new DialogParameters();
        parameters.Add("SubmitActionAsync", Delete);
        parameters.Add("SubmitColor", Color.Error);
        parameters.Add("Verification", Transaction.TransactionId);
        parameters.Add("ConfirmButtonText", "Delete Preauthorization");
        parameters.Add("Title", "Delete Preauthorization");
        parameters.Add("Message1", "Confirm delete");
        parameters.Add("Message2", $"Enter the transaction id below and confirm if you are sure you want to " +
                                   $"delete payment for {Transaction.FullName}. This action cannot be reversed.");
        parameters.Add("Message3", $"Transaction Id: {Transaction.TransactionId}");
        DialogService.Show<ConfirmDialog>("", parameters);
    }


    /// <summary>
    /// Deletes the preauth if transaction has been preauthorized.
    /// </summary>
    private async Task Delete()
    {
        // The overlay blocks other actions while the delete request is pending.
        LoadOverlay = true;
        StateHasChanged();

        var request = new PreauthDeleteRequest();
        request.TerminalPId = SelectedTerminal?.PublicId;
        request.TransactionId = Transaction?.TransactionId;

        var response = await PreauthService.Delete(request);
        SnackbarErrorHandler.ShowResult(response, "Preauthorization Deleted", true);

        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
        {
            return;
        }

        // On success the drawer closes and the preauth's id is removed from both lists, whatever
        // CustomerRequest is. Then both lists are dispatched so their views refresh.
        IsOpen = false;
        StateHasChanged();

        CustomerState.Value.Transactions?.RemoveAll(x => x.TransactionId == request.TransactionId);
        TransactionState.Value.Transactions?.RemoveAll(x => x.TransactionId == request.TransactionId);
        
        Dispatcher.Dispatch(new UpdateCustomerTransactionsAction(CustomerState.Value.Transactions));
        Dispatcher.Dispatch(new UpdateTransactionsAction(TransactionState.Value.Transactions));
    }


    /// <summary>
    /// Sets the drawer to closed.
    /// </summary>
    private void CloseDrawer()
    {
        // StateHasChanged is needed because this also runs as the refund dialog's callback,
        // outside this component's own event handling.
        IsOpen = false;
        StateHasChanged();
    }
}
