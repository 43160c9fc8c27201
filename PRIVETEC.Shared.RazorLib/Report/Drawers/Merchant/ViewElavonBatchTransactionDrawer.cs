/*
 * Keeps the transaction the drawer shows, and treats the drawer as open exactly while one is set.
 */
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.RazorLib.Report.Components.Merchant;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Report.Drawers.Merchant;

public partial class ViewElavonBatchTransactionDrawer : ComponentBase
{
    private BatchTransactionModel BatchTransaction { get; set; }
    
    public bool IsOpen
    {
        get => BatchTransaction is not null; 
        // Setting true keeps whatever transaction is present, so only OpenDrawer can actually open
        // the drawer.
        set => BatchTransaction = value ? BatchTransaction : null;
    }
    
    public void OpenDrawer(BatchTransactionModel batchTransaction)
    {
        BatchTransaction = batchTransaction;
        // Re-renders so the newly set transaction is shown.
        StateHasChanged();
    }
}
