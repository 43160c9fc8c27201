/*
 * A drawer for editing a transactions request and then reloading the transaction report.
 * OpenDrawer stores the value returned by request.Copy(), so edits land on that copy and not on
 * the request passed in, and holding a copy is what makes the drawer open. Search dispatches the
 * copy to the store, shows an overlay while GetAll runs, and closes the drawer only if the
 * response succeeded, so a failed search keeps the edits.
 */
using PRIVETEC.Shared.Client.Store.Queries.Merchant.Transaction;
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionsReportCase.Actions;
using PRIVETEC.Shared.Merchant.Batch;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions;

public partial class EditTransactionsRequestDrawer : ComponentBase
{
    [Inject]
    private TransactionsReportQueries TransactionsReportQueries { get; set; } = null!;
    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;

    private TransactionsRequest? TransactionsRequestCopy { get; set; }

    private bool LoadOverlay { get; set; }

    private bool IsOpen
    {
        get => TransactionsRequestCopy is not null;
        // Setting true keeps the current copy, and setting false drops it, which closes the
        // drawer.
        set => TransactionsRequestCopy = value ? TransactionsRequestCopy : null;
    }

    public void OpenDrawer(TransactionsRequest request)
    {
        TransactionsRequestCopy = request.Copy();

        StateHasChanged();
    }

    private async Task Search()
    {
        if (TransactionsRequestCopy is null)
            return;

        LoadOverlay = true;
        StateHasChanged();

        Dispatcher.Dispatch(new UpdateTransactionsRequestAction(TransactionsRequestCopy));
        var response = await TransactionsReportQueries.GetAll(
            request: null,
            showSuccess: false,
            updateState: true);

        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
            return;

        IsOpen = false;
    }
}
