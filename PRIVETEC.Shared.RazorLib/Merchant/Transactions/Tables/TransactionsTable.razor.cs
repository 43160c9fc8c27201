using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Controls;
using PRIVETEC.Shared.RazorLib.Merchant.Transactions.Components;
using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.Merchant.Merchants;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using MudBlazor;
using PRIVETEC.Shared.Client.Merchant.Transactions;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Transaction;
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase.Actions;
using PRIVETEC.Shared.Enums;

namespace PRIVETEC.Shared.RazorLib.Merchant.Transactions.Tables;

public partial class TransactionsTable : FluxorComponent
{
    private SaleRequestDrawer _saleRequestDrawer = null!;
    private QueryRequestDrawer _queryRequestDrawer = null!;

    /// <summary>
    /// Component that opens when a grid item is clicked.
    /// </summary>
    private ViewTransactionDrawer _viewTransactionDrawer = null!;

    /// <summary>
    /// Current <see cref="AuthenticationState"/>.
    /// </summary>
    [CascadingParameter]
    public AuthenticationState AuthState { get; set; } = null!;

    /// <summary>
    /// A parameter that determines if this is a customer request.
    /// </summary>
    [CascadingParameter(Name = "CustomerRequest")]
    public bool CustomerRequest { get; set; }

    /// <summary>
    /// Determines if the data is loading.
    /// </summary>
    private bool LoadingData { get; set; }

    /// <summary>
    /// The string used to query the MudTable.
    /// </summary>
    private string SearchString { get; set; } = null!;

    /// <summary>
    /// Value of <see cref="CustomerCase.CustomerState"/>.
    /// </summary>
    [Inject]
    private IState<CustomerState> CustomerState { get; set; } = null!;

    /// <summary>
    /// Value of <see cref="TransactionCase.TransactionState"/>.
    /// </summary>
    [Inject]
    private IState<TransactionState> TransactionState { get; set; } = null!;

    /// <summary>
    /// Value of <see cref="MerchantTerminalCase.MerchantTerminalState"/>.
    /// </summary>
    [Inject]
    private IState<MerchantTerminalState> MerchantTerminalState { get; set; } = null!;

    /// <summary>
    /// Value of <see cref="MerchantTerminal"/>.
    /// </summary>
    private MerchantTerminal? Terminal => MerchantTerminalState.Value.SelectedMerchantTerminal;

    /// <summary>
    /// Determines if the <see cref="MerchantTerminal"/> has not been selected.
    /// </summary>
    private bool TerminalNotSelected => Terminal is null;

    /// <summary>
    /// <inheritdoc cref="ITransactionService"/>
    /// </summary>
    [Inject]
    private ITransactionService TransactionService { get; set; } = null!;

    /// <summary>
    /// <inheritdoc cref="PRIVETEC.Shared.Client.Handlers.ISnackbarErrorHandler"/>
    /// </summary>
    [Inject]
    private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;

    /// <summary>
    /// Chooses the store slice by CustomerRequest; null means that slice has not been loaded yet,
    /// which OnParametersSetAsync uses to decide whether to fetch.
    /// </summary>
    private List<ConvergeTransaction>? StateTransactions => CustomerRequest
        ? CustomerState.Value.Transactions
        : TransactionState.Value.Transactions;

    /// <summary>
    /// A list of <see cref="ConvergeTransaction"/>.
    /// </summary>
    private List<ConvergeTransaction> Transactions => StateTransactions ?? [];

    /// <summary>
    /// <inheritdoc cref="IDispatcher"/>
    /// </summary>
    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;

    /// <summary>
    /// Loads only on first use of each store slice; later reloads come from the refresh button or
    /// the fetch control.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();

        // Skip the fetch when the store already holds transactions, so re-rendering or
        // re-navigating reuses cached results instead of querying again. An empty list counts as
        // loaded.
        if (StateTransactions is not null)
            return;

        await LoadData();
    }

    /// <summary>
    /// Loads the server data.
    /// </summary>
    /// <returns></returns>
    private async Task LoadData()
    {
        // Guards against overlapping queries from the refresh button, the fetch control and
        // parameter changes firing while a request is in flight.
        if (LoadingData)
            return;

        // Returns without touching LoadingData, so a user without the role or with no terminal
        // selected never sees a spinner and the store slice stays null.
        if (!AuthState.User.IsInRole(AuthRole.ViewTransaction) || TerminalNotSelected)
            return;

        LoadingData = true;
        try
        {
            // Renders the loading state before the await so the grid shows progress while the query
            // runs.
            StateHasChanged();

            var request = CustomerRequest
                ? CustomerState.Value.QueryTransactionsRequest
                : TransactionState.Value.QueryTransactionsRequest;

            var customer = CustomerState.Value.SelectedCustomer;
            var terminal = MerchantTerminalState.Value.SelectedMerchantTerminal;

            // The request object from state is modified in place, so the advanced-filter criteria
            // stored there are kept and only the customer and terminal ids are overwritten. A customer
            // id is sent only for customer requests and cleared otherwise.
            request.CustomerPId = CustomerRequest
                ? customer?.PublicId
                : null;
            request.TerminalPId = terminal?.PublicId;

            var transactionsResult = await TransactionService.Query(request);

            // The result is dispatched even when it failed, so the store receives whatever Data the
            // result carries. A null there leaves StateTransactions null and the next parameter set
            // will query again.
            SnackbarErrorHandler.ShowResult(transactionsResult);

            if (CustomerRequest)
                Dispatcher.Dispatch(new UpdateCustomerTransactionsAction(transactionsResult.Data));
            else
                Dispatcher.Dispatch(new UpdateTransactionsAction(transactionsResult.Data));
        }
        finally
        {
            // Reset after dispatching, and also when Query throws, so later LoadData calls are
            // not blocked.
            LoadingData = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Starts a transaction.
    /// </summary>
    private void StartTransaction()
    {
        _saleRequestDrawer.OpenDrawer();
    }

    /// <summary>
    /// Opens the query drawer.
    /// </summary>
    private void OpenQueryDrawer()
    {
        _queryRequestDrawer.OpenDrawer();
    }

    /// <summary>
    /// Opens the viewer for a <see cref="ConvergeTransaction"/>.
    /// </summary>
    private async Task ViewTransaction(ConvergeTransaction transaction)
    {
        await _viewTransactionDrawer.OpenDrawer(transaction);
    }

    /// <summary>
    /// Determines if a transaction meets the <see cref="SearchString"/> condition.
    /// </summary>
    private bool FilterFunc(ConvergeTransaction transaction)
    {
        // An empty or whitespace-only search shows every row. Otherwise, the transaction id, card
        // brand, status and type must start with the search text, while the cardholder name may
        // contain it anywhere. All comparisons ignore case.
        if (string.IsNullOrWhiteSpace(SearchString))
            return true;

        // Check if the search string matches specific fields
        return
            // Check if the transaction ID starts with the search string
            transaction.TransactionId.StartsWith(SearchString, StringComparison.InvariantCultureIgnoreCase) ||

            // Check if the cardholder's full name contains the search string
            transaction.FullName.Contains(SearchString, StringComparison.InvariantCultureIgnoreCase) ||

            // Check if the card brand description starts with the search string
            transaction.CardBrand.Description().StartsWith(SearchString, StringComparison.InvariantCultureIgnoreCase) ||

            // Check if the transaction status description starts with the search string
            transaction.TransactionStatus.Description().StartsWith(SearchString, StringComparison.InvariantCultureIgnoreCase) ||

            // Check if the transaction type description starts with the search string
            transaction.TransactionType.Description().StartsWith(SearchString, StringComparison.InvariantCultureIgnoreCase);
    }
}
