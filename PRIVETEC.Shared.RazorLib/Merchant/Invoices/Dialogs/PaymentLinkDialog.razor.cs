/*
 * A MudBlazor dialog that shows an invoice's payment link and lets the user copy it to the
 * clipboard. OnInitialized sets large, full-width options with a close button on the cascaded
 * dialog instance, so the dialog host must supply MudDialog before initialization. CopyLink then
 * copies the link and closes the dialog.
 */
using PRIVETEC.Shared.Merchant.Invoices;
using PRIVETEC.Shared.RazorLib.JsInterop;

namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices.Dialogs;

public partial class PaymentLinkDialog : ComponentBase
{
    private const string CopyLinkIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M16 1H4c-1.1 0-2 .9-2 2v14h2V3h12V1zm-1 4H8c-1.1 0-1.99.9-1.99 2L6 21c0 1.1.89 2 1.99 2H19c1.1 0 2-.9 2-2V11l-6-6zM8 21V7h6v5h5v9H8z\"/>";

    //Dependency Injections
    [CascadingParameter] 
    MudDialogInstance MudDialog { get; set; } = null!;
    [Parameter, EditorRequired] 
    public Invoice Invoice { get; set; } = null!;
    [Parameter, EditorRequired] 
    public InvoicePaymentLinkResponse PaymentLinkResponse { get; set; } = null!;

    //Lifecycle Events
    protected override void OnInitialized()
    {
        //Setup Dialog
        MudDialog.SetOptions(new DialogOptions { MaxWidth = MaxWidth.Large, CloseButton = true, FullWidth = true });
        
        base.OnInitialized();
    }

    //UI Action Events
    public async Task CopyLink()
    {
        // The copy is awaited before closing, so the dialog closes only after the clipboard call
        // returns, and it stays open if that call throws.
        await ClipboardInterop.CopyToClipboard(PaymentLinkResponse.PaymentLink);
        MudDialog.Close();
    }

}
