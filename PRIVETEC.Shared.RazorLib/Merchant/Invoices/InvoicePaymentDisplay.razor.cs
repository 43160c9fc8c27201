/*
 * Fetches one customer invoice each time parameters are set: a query built from InvoicePId goes to
 * the payment service, the outcome is passed to the snackbar handler, and the response is stored
 * only on success.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Invoices;
using PRIVETEC.Shared.Merchant.Invoices;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices;

public partial class InvoicePaymentDisplay : ComponentBase
{
    [Parameter, EditorRequired] 
    public Guid InvoicePId { get; set; }

    [Inject]
    private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
    [Inject]
    private IInvoicePaymentService InvoicePaymentService { get; set; } = null!;

    private bool LoadingData { get; set; }
    private QueryCustomerInvoiceResponse? InvoiceResponse { get; set; }

    protected override async Task OnParametersSetAsync()
    {
        LoadingData = true;

        var request = new QueryCustomerInvoiceRequest(InvoicePId);
        var result  = await InvoicePaymentService.Get(request);
        
        SnackbarErrorHandler.ShowResult(result);

        // Cleared before the success check, so loading also ends when the query fails.
        LoadingData = false;

        if (result.Succeeded is false)
        {
            // A failed query leaves any earlier InvoiceResponse in place rather than clearing it.
            return;
        }
        
        InvoiceResponse = result.Data;
        StateHasChanged();
    }
}
