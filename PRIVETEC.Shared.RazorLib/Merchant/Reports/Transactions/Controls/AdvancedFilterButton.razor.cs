/*
 * Code-behind for a button that opens the transactions request editing drawer, seeding it with the
 * request currently held in the Fluxor transactions report state.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionsReportCase;
using PRIVETEC.Shared.RazorLib.Controls;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions.Controls;

public partial class AdvancedFilterButton : ComponentBase
{
    [Inject]
    private IState<TransactionsReportState> TransactionsReportState { get; set; }

    private EditTransactionsRequestDrawer _editTransactionsRequestDrawer;

    private void OpenDrawer()
    {
        // The request is read from the store when the button is clicked, so the drawer starts from
        // the latest request.
        _editTransactionsRequestDrawer.OpenDrawer(TransactionsReportState.Value.TransactionsRequest);
    }
}
