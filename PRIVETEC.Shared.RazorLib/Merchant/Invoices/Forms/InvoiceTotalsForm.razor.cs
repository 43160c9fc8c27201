/*
 * Saves edits to an invoice through InvoiceService, showing a loading overlay during the call and
 * reporting the result in a snackbar. On success, the returned invoice is dispatched to the
 * customer and invoice store slices. The parent is then told through SetToggleEditMode(false) to
 * leave edit mode.
 */
using PRIVETEC.Shared.Client.Merchant.Invoices;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Invoices;
using PRIVETEC.Shared.Client.Store.Store.Merchant.InvoiceCase.Actions;
using PRIVETEC.Shared.Merchant.Invoices;

namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices.Forms;

public partial class InvoiceTotalsForm : ComponentBase
{
    [Parameter, EditorRequired] 
    public Invoice InvoiceCopy { get; set; } = null!;
    
    [Parameter, EditorRequired] 
    public Func<bool, Task> SetToggleEditMode { get; set; } = null!;
     
    private bool LoadOverlay { get; set; }
    private async Task UpdateInvoice()
    {
        LoadOverlay = true;
        // Queues a render so the overlay can appear while the update is awaited.
        StateHasChanged();
        
        var invoice = await InvoiceService.Update(InvoiceCopy);
        SnackbarErrorHandler.ShowResult(invoice, "Invoice Updated", showSuccess: true);
        
        LoadOverlay = false;
        StateHasChanged();
        
        // On failure, the store is not updated and edit mode stays open with the user's edits
        // intact.
        if (invoice.Succeeded is false)
            return;
        
        Dispatcher.Dispatch(new UpdateCustomerInvoiceAction(invoice.Data));
        Dispatcher.Dispatch(new UpdateInvoiceAction(invoice.Data));
        
        //Close edit mode
        await SetToggleEditMode(false);
    }

    /// <summary>
    /// Forces a refresh of the component.
    /// </summary>
    public void RefreshComponent()
    {
        StateHasChanged();
    }
}
