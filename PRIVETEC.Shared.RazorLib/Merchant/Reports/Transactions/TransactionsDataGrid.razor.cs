/*
 * A grid of transactions that reads its rows from the Fluxor report state instead of holding them
 * itself. On first initialization it queries only when the state has no list yet, so data that is
 * already loaded is reused. RefreshData sets the loading flag around GetAll, discards the
 * response, and relies on updateState true to refresh Transactions.
 */
using PRIVETEC.Shared.Client.Store.Queries.Merchant.Transaction;
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionsReportCase;
using PRIVETEC.Shared.DTOs;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions;

public partial class TransactionsDataGrid : FluxorComponent
{
    private string _searchString = null!;

    [Inject]
    private TransactionsReportQueries TransactionsReportQueries { get; set; } = null!;
    [Inject]
    private IState<TransactionsReportState> TransactionsReportState { get; set; } = null!;

    private List<BatchTransactionModel>? Transactions => TransactionsReportState.Value.Transactions;

    private bool LoadingData { get; set; }

    protected override async Task OnInitializedAsync()
    {
        if (Transactions is not null)
            return;

        await RefreshData();
    }

    private async Task RefreshData()
    {
        LoadingData = true;
        await TransactionsReportQueries.GetAll(request: null,
            showSuccess: false,
            updateState: true);
        LoadingData = false;
    }

    /// <summary>
    /// A row is kept when the search text is blank or when its card plan, card number or reference
    /// number starts with it, ignoring case; for example, "41" matches "4111…" but not "5410…".
    /// </summary>
    private bool Filter(BatchTransactionModel transaction)
    {
        return
            string.IsNullOrWhiteSpace(_searchString)
            ||
            transaction.CardPlan.StartsWith(_searchString, StringComparison.InvariantCultureIgnoreCase)
            ||
            transaction.CardNumber.StartsWith(_searchString, StringComparison.InvariantCultureIgnoreCase)
            ||
            transaction.ReferenceNumber.StartsWith(_searchString, StringComparison.InvariantCultureIgnoreCase);
    }
}
