/*
 * A drawer showing one transaction: OpenDrawer stores it and re-renders, the drawer is open while
 * a transaction is held, and closing it clears the transaction.
 */
using PRIVETEC.Shared.DTOs;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions;

public partial class ViewTransactionDrawer : ComponentBase
{
    private BatchTransactionModel? Transaction { get; set; }

    private bool IsOpen
    {
        get => Transaction is not null;
        set => Transaction = value ? Transaction : null;
    }

    public void OpenDrawer(BatchTransactionModel transaction)
    {
        Transaction = transaction;

        StateHasChanged();
    }
}
