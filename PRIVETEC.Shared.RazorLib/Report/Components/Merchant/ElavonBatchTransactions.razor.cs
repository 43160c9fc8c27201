/*
 * Takes a required batch and opens a drawer showing one transaction's details, reached either from
 * a table row click or by passing the transaction directly.
 */
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.RazorLib.Report.Drawers.Merchant;

using Microsoft.AspNetCore.Components;

using MudBlazor;


namespace PRIVETEC.Shared.RazorLib.Report.Components.Merchant;

public partial class ElavonBatchTransactions : ComponentBase
{
    private ViewElavonBatchTransactionDrawer _viewElavonBatchTransactionDrawer;

    [Parameter, EditorRequired]
    public BatchModel Batch { get; set; }

    public void ShowDetails(TableRowClickEventArgs<BatchTransactionModel> onClickArgs)
    {
        // Unwraps the clicked row's item so both overloads end in the same drawer call.
        ShowDetails(onClickArgs.Item);
    }

    public void ShowDetails(BatchTransactionModel transaction)
    {
        _viewElavonBatchTransactionDrawer.OpenDrawer(transaction);
    }
}
