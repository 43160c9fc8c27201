/*
 * A drawer component, with its render tree built by hand, that collects a sale or preauthorization
 * request and hands it to a Lightbox interop. OpenDrawer creates a fresh request, and that request
 * both opens the drawer and lets the form render. Submitting runs Sale, which stamps the selected
 * terminal's id on the request and picks the interop by transaction type. The interop reports back
 * through OnRequestCompleted and toggles the loading overlay through SetLoadOverlay, and both
 * trigger a rerender. Clearing the request is what closes the drawer.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Merchant.Lightbox;
using PRIVETEC.Shared.RazorLib.JsInterop;
using PRIVETEC.Shared.RazorLib.Merchant.Transactions.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Transactions.Components;

public class SaleRequestDrawer : ComponentBase
{
    [CascadingParameter(Name = "CustomerRequest")]
    public bool CustomerRequest { get; set; }

    [Inject]
    private IState<CustomerState> CustomerState { get; set; } = default!;

    [Inject]
    private IState<MerchantTerminalState> MerchantTerminalState { get; set; } = default!;

    [Inject]
    private LightboxPreauthorizationInterop LightboxPreauthorizationInterop { get; set; } = default!;

    [Inject]
    private LightboxCreditCardSaleInterop LightboxCreditCardSaleInterop { get; set; } = default!;

    private LightboxTokenRequest? LightboxTokenRequest { get; set; }
    private bool LoadOverlay { get; set; }
    private string ButtonText => LightboxTokenRequest?.TransactionType == TransactionType.Preauth ? "Preauthorize" : "Start Transaction";
    /// <summary>
    /// IsOpen has no backing field, so open means a request exists. Setting it true keeps the
    /// current request and cannot create one; setting it false discards the request, so values
    /// typed into the form are lost on close.
    /// </summary>
    private bool IsOpen { get => LightboxTokenRequest != null; set => LightboxTokenRequest = value ? LightboxTokenRequest : null; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        // When the drawer closes itself it passes false here, which drops the request through
        // IsOpen.
        builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, open => IsOpen = open));
        builder.AddComponentParameter(3, "HeaderContent", (RenderFragment)(header =>
        {
            header.OpenElement(0, "div");
            header.AddAttribute(1, "class", "d-flex align-center gap-3 w-100");
            header.OpenComponent<MudText>(2);
            header.AddComponentParameter(3, "Class", "fw-bold");
            header.AddComponentParameter(4, "Typo", Typo.h5);
            header.AddComponentParameter(5, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Start Transaction")));
            header.CloseComponent();
            header.CloseElement();
        }));
        builder.AddComponentParameter(4, "DrawerContent", (RenderFragment)(content =>
        {
            content.OpenElement(0, "div");
            content.AddAttribute(1, "class", "d-flex flex-column h-100");
            content.OpenComponent<AuthorizationView<AuthRole>>(2);
            content.AddComponentParameter(3, "Role", AuthRole.StartTransaction);
            content.AddComponentParameter(4, "AuthorizedContent", (RenderFragment)(authorized =>
            {
                // Without a request the authorized area renders nothing, which also covers the
                // moment after the drawer closes.
                if (LightboxTokenRequest == null) return;
                authorized.OpenComponent<SaleRequestForm<LightboxTokenRequest>>(0);
                authorized.AddComponentParameter(1, "Request", LightboxTokenRequest);
                authorized.AddComponentParameter(2, "ButtonText", ButtonText);
                authorized.AddComponentParameter(3, "OnSubmitAsync", (Func<Task>)Sale);
                authorized.CloseComponent();
            }));
            content.CloseComponent();
            content.CloseElement();
        }));
        builder.CloseComponent();

        // The overlay sits outside the drawer, and its sequence numbers continue after the
        // drawer's 0 to 4.
        builder.OpenComponent<LoadingOverlay>(5);
        builder.AddComponentParameter(6, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    public void OpenDrawer()
    {
        LightboxTokenRequest = new LightboxTokenRequest();
        LightboxTokenRequest.GetToken = false;
        LightboxTokenRequest.AddToken = false;
        // The assignment above has already opened the drawer, so this only keeps the request just
        // created.
        IsOpen = true;
        StateHasChanged();
    }

    private async Task Sale()
    {
        if (LightboxTokenRequest == null) return;
        // If no terminal is selected, the terminal id is null and is still sent.
        LightboxTokenRequest.TerminalPId = MerchantTerminalState.Value.SelectedMerchantTerminal?.PublicId;
        SetLoadOverlay(true);
        // Transaction types other than Sale and Preauth call no interop, so the overlay only
        // switches on and then off.
        if (LightboxTokenRequest.TransactionType == TransactionType.Sale)
            await LightboxCreditCardSaleInterop.Initiate(LightboxTokenRequest, OnRequestCompleted, SetLoadOverlay);
        else if (LightboxTokenRequest.TransactionType == TransactionType.Preauth)
            await LightboxPreauthorizationInterop.Initiate(LightboxTokenRequest, OnRequestCompleted, SetLoadOverlay);
        // The overlay is cleared after the awaited call, whatever the interop set it to through
        // the callback.
        SetLoadOverlay(false);
    }

    private void OnRequestCompleted(bool successful)
    {
        // On failure the drawer stays open with the request intact, so the user can submit again.
        if (!successful) return;
        IsOpen = false;
        StateHasChanged();
    }

    private void SetLoadOverlay(bool load)
    {
        LoadOverlay = load;
        StateHasChanged();
    }
}
