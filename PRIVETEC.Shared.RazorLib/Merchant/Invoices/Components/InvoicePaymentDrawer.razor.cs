/*
 * Shows a payment drawer for one invoice. OpenDrawer copies the invoice's identifiers and amounts
 * into a new token request, and that request is also what keeps the drawer open. The form's submit
 * runs Submit, which passes the request to the interop along with two callbacks: one for the
 * result and one for the loading overlay. An approved result clears the request, which closes the
 * drawer, and then navigates to the paid-invoice route. A failed or unapproved result leaves
 * everything in place.
 */
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Merchant;
using PRIVETEC.Shared.Merchant.Invoices;
using PRIVETEC.Shared.Merchant.Sale;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.RazorLib.JsInterop;
using PRIVETEC.Shared.RazorLib.Merchant.Invoices.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices.Components;

public class InvoicePaymentDrawer : ComponentBase
{
    /// <summary>
    /// Holds the pending request and also acts as the drawer's open state: null means closed and
    /// there is nothing to pay.
    /// </summary>
    private InvoicePaymentTokenRequest? InvoicePaymentTokenRequest { get; set; }
    private bool LoadOverlay { get; set; }

    [Inject]
    private LightboxInvoiceInterop LightboxInvoiceInterop { get; set; } = null!;
    [Inject]
    private NavigationManager NavigationManager { get; set; } = null!;


    /// <summary>
    /// Setting true only keeps the current request, so the drawer opens only if OpenDrawer created
    /// one first. Setting false discards the request and every value the form edited.
    /// </summary>
    private bool IsOpen
    {
        get => InvoicePaymentTokenRequest is not null;
        set => InvoicePaymentTokenRequest = value ? InvoicePaymentTokenRequest : null;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        // When the drawer closes itself, false flows through the IsOpen setter, so the request is
        // dropped and the next opening starts fresh.
        builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { IsOpen = value; }));
        builder.AddComponentParameter(3, "HeaderContent", new RenderFragment(header =>
        {
            header.OpenElement(4, "div");
            header.AddAttribute(5, "class", "d-flex align-center gap-3 w-100");
            header.OpenComponent<MudText>(6);
            header.AddComponentParameter(7, "Class", "fw-bold");
            header.AddComponentParameter(8, "Typo", Typo.h5);
            header.AddComponentParameter(9, "ChildContent", new RenderFragment(text => text.AddContent(10, "Start Payment")));
            header.CloseComponent();
            header.CloseElement();
        }));
        builder.AddComponentParameter(11, "DrawerContent", new RenderFragment(content =>
        {
            content.OpenElement(12, "div");
            content.AddAttribute(13, "class", "d-flex flex-column h-100");
            // Without a request the content is an empty column div, so a closing drawer never
            // renders the form against null.
            if (InvoicePaymentTokenRequest is not null)
            {
                content.OpenComponent<InvoicePaymentForm>(14);
                content.AddComponentParameter(15, "Request", (ISaleRequest)InvoicePaymentTokenRequest.LightboxTokenRequest);
                content.AddComponentParameter(16, "ButtonText", "Start Payment");
                content.AddComponentParameter(17, "OnSubmitAsync", new Func<Task>(Submit));
                content.CloseComponent();
            }
            content.CloseElement();
        }));
        builder.CloseComponent();
        // The overlay is a sibling of the drawer, not inside it, and is driven only by
        // LoadOverlay.
        builder.OpenComponent<LoadingOverlay>(18);
        builder.AddComponentParameter(19, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    /// <summary>
    /// Always builds a new request, replacing any earlier one. For example, reopening after a
    /// cancelled attempt discards the previous edits. StateHasChanged is needed because the call
    /// comes from the parent's click handler, which does not re-render this component.
    /// </summary>
    public void OpenDrawer(Invoice invoice)
    {
        InvoicePaymentTokenRequest = new InvoicePaymentTokenRequest();
        InvoicePaymentTokenRequest.InvoicePId = invoice.PublicId;
        InvoicePaymentTokenRequest.LightboxTokenRequest.CustomerPId = invoice.CustomerPId;
        InvoicePaymentTokenRequest.LightboxTokenRequest.TerminalPId = invoice.TerminalPId;
        InvoicePaymentTokenRequest.LightboxTokenRequest.InvoiceNumber = invoice.InvoiceNumber.ToString();
        InvoicePaymentTokenRequest.LightboxTokenRequest.Amount = invoice.Amount;
        InvoicePaymentTokenRequest.LightboxTokenRequest.SalesTax = invoice.Taxes;
        InvoicePaymentTokenRequest.LightboxTokenRequest.TransactionType = TransactionType.Sale;
        IsOpen = true;
        StateHasChanged();
    }

    private async Task Submit()
    {
        // Guards against a submit that arrives after the drawer closed and the request was
        // cleared.
        if (InvoicePaymentTokenRequest is null)
        {
            return;
        }

        // The overlay is turned on before the interop call, the interop may toggle it itself
        // through SetLoadOverlay, and it is forced off once Initiate's task completes.
        SetLoadOverlay(true);
        await LightboxInvoiceInterop.Initiate(InvoicePaymentTokenRequest, OnRequestCompleted, SetLoadOverlay);
        SetLoadOverlay(false);
    }

    /// <summary>
    /// Returns without changes on failure or any status other than Approved, so the drawer stays
    /// open for a retry.
    /// </summary>
    private void OnRequestCompleted(HttpResult<InvoicePaymentResponse> response)
    {
        if (!response.Succeeded || response.Data.Status != TransactionResponseStatus.Approved)
        {
            return;
        }
        
        // Clears the request, which closes the drawer, before navigating away.
        IsOpen = false;
        StateHasChanged();
        NavigationManager.NavigateTo(MerchantRoutes.InvoicePaid.Url);
    }

    private void SetLoadOverlay(bool load)
    {
        LoadOverlay = load;
        StateHasChanged();
    }
}
