/*
 * Renders a drawer holding a payment-plan form for either installment or subscription payments,
 * shown only to users holding the role picked by RecurringPaymentType. OpenDrawer creates fresh
 * request objects, and their presence is what keeps the drawer open. On submit, the active request
 * is stamped with the selected terminal and, when CustomerRequest is true, the selected customer
 * from the injected state. It is then handed to a lightbox interop, which can toggle the loading
 * overlay and reports back through OnRequestCompleted. A successful result clears both requests
 * and so closes the drawer; a failed one leaves it open with the entered values.
 */
using Fluxor;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Merchant.Installment;
using PRIVETEC.Shared.Merchant.Recurring;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.RazorLib.Merchant.Recurring.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using PRIVETEC.Shared.RazorLib.JsInterop;

using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Recurring.Components;

/// <summary>
/// Allow the staff to initiate an individual recurring payment request
/// to the current customer via the lightbox
/// </summary>
public class AddRecurringDrawer : ComponentBase
{
    /// <summary>
    /// When true, submit overwrites CustomerPId with the selected customer's id, which is null if
    /// none is selected. When false, whatever the form set is kept.
    /// </summary>
    [CascadingParameter(Name = nameof(CustomerRequest))]
    public bool CustomerRequest { get; set; }

    /// <summary>
    /// Indicates whether the component is intended for installment payments
    /// or subscription payments, as specified by the RecurringPaymentType.
    /// </summary>
    [Parameter, EditorRequired]
    public RecurringPaymentType RecurringPaymentType { get; set; }

    [Inject]
    private IState<CustomerState> CustomerState { get; set; } = null!;

    [Inject]
    private IState<MerchantTerminalState> MerchantTerminalState { get; set; } = null!;

    [Inject]
    private LightboxRecurringPaymentInterop LightboxRecurringPaymentInterop { get; set; } = null!;

    [Inject]
    private LightboxInstallmentPaymentInterop LightboxInstallmentPaymentInterop { get; set; } = null!;

    private CreateInstallmentPaymentRequest? InstallmentRequest { get; set; }

    private CreateRecurringPaymentRequest? RecurringRequest { get; set; }

    private bool LoadOverlay { get; set; }

    /// <summary>
    /// Only Recurring and Installment are mapped. This is read in BuildDrawerContent to choose the
    /// role AuthorizationView checks.
    /// </summary>
    private AuthRole RequiredRole => RecurringPaymentType switch
    {
        RecurringPaymentType.Recurring => AuthRole.CreateRecurring,
        RecurringPaymentType.Installment => AuthRole.CreateInstallment,
    };

    /// <summary>
    /// If any of the recurring protocols are set, it stands that
    /// the prerequisites to initiate the lightbox are satisfied
    /// </summary>
    private bool IsOpen
    {
        // Open means at least one request object exists, so the requests double as the drawer's
        // open flag.
        get => InstallmentRequest is not null || RecurringRequest is not null;
        set 
        {
            // Both requests are created even though only the one matching RecurringPaymentType is
            // used. Setting true again replaces them with empty objects, discarding any input;
            // setting false drops both.
            InstallmentRequest = value
                ? new CreateInstallmentPaymentRequest()
                : null;

            RecurringRequest = value
                ? new CreateRecurringPaymentRequest()
                : null;
        }
    }

    /// <summary>
    /// Sequence numbers run from 0 to 32 across this method and its helpers without repeats, so the
    /// renderer can match frames between renders. New frames must take unused numbers. OpenChanged
    /// writes back through IsOpen, so closing from the drawer discards the requests.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
        builder.AddAttribute(3, "HeaderContent", (RenderFragment)BuildHeaderContent);
        builder.AddAttribute(12, "DrawerContent", (RenderFragment)BuildDrawerContent);
        builder.CloseComponent();

        // The overlay sits outside the drawer, so it is still rendered while the drawer is closed.
        builder.OpenComponent<LoadingOverlay>(31);
        builder.AddComponentParameter(32, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private void BuildHeaderContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "d-flex align-center gap-3 w-100");
        builder.OpenComponent<MudText>(6);
        builder.AddComponentParameter(7, "Class", "fw-bold");
        builder.AddComponentParameter(8, "Typo", Typo.h5);
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(title =>
        {
            // Any other type value leaves the title empty.
            if (RecurringPaymentType == RecurringPaymentType.Installment)
                title.AddMarkupContent(10, "<span>Add Installment Payment</span>");
            else if (RecurringPaymentType == RecurringPaymentType.Recurring)
                title.AddMarkupContent(11, "<span>Add Subscription Payment</span>");
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void BuildDrawerContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "d-flex flex-column h-100");
        builder.OpenComponent<AuthorizationView<AuthRole>>(15);
        builder.AddComponentParameter(16, "Role", RequiredRole);
        builder.AddAttribute(17, "AuthorizedContent", (RenderFragment)BuildForm);
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void BuildForm(RenderTreeBuilder builder)
    {
        // A form is built only when the request for the current type exists, so nothing renders
        // while the drawer is closed.
        if (RecurringPaymentType == RecurringPaymentType.Installment && InstallmentRequest is not null)
        {
            builder.OpenComponent<RecurringForm>(18);
            builder.AddComponentParameter(19, "ButtonText", "Add Installment");
            // One object is passed through both interfaces, so edits from either part of the form
            // land on the same request.
            builder.AddComponentParameter(20, "RecurringRequest", (IRecurringPaymentRequest)InstallmentRequest);
            builder.AddComponentParameter(21, "InstallmentRequest", (IInstallmentPaymentRequest)InstallmentRequest);
            builder.AddComponentParameter(22, "OnSubmitAsync", new Func<Task>(SubmitInstallment));
            builder.AddComponentParameter(23, "FromStoredCard", false);
            builder.CloseComponent();
        }
        else if (RecurringPaymentType == RecurringPaymentType.Recurring && RecurringRequest is not null)
        {
            builder.OpenComponent<RecurringForm>(24);
            builder.AddComponentParameter(25, "ButtonText", "Add Subscription");
            builder.AddComponentParameter(26, "RecurringRequest", (IRecurringPaymentRequest)RecurringRequest);
            // Subscriptions have no installment data, so the form receives null here.
            builder.AddComponentParameter(27, "InstallmentRequest", (IInstallmentPaymentRequest?)null);
            builder.AddComponentParameter(28, "OnSubmitAsync", new Func<Task>(SubmitRecurring));
            builder.AddComponentParameter(29, "FromStoredCard", false);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Open the Drawer + ensure the prerequisites of the
    /// drawer content are initialized appropriately
    /// that the user can immediately begin work after the drawer is opened.
    /// </summary>
    public void OpenDrawer()
    {
        IsOpen = true;
        // A re-render is requested explicitly because this is called from outside the component,
        // for example by a parent holding a reference to it.
        StateHasChanged();
    }

    private async Task SubmitInstallment()
    {
        // The drawer may have been closed, nulling the request, before the submit callback ran.
        if (InstallmentRequest is null)
            return;

        // This is null when no terminal is selected, and it is assigned either way.
        var terminalPId = MerchantTerminalState.Value.SelectedMerchantTerminal?.PublicId;

        InstallmentRequest.TerminalPId = terminalPId;

        InstallmentRequest.CustomerPId = CustomerRequest
            ? CustomerState.Value.SelectedCustomer?.PublicId
            : InstallmentRequest.CustomerPId;

        // The interop may also toggle the overlay through setLoadOverlay while it works.
        SetLoadOverlay(true);

        await LightboxInstallmentPaymentInterop.Initiate(
            request: InstallmentRequest,
            onRequestCompleted: OnRequestCompleted,
            setLoadOverlay: SetLoadOverlay);

        // Once Initiate returns, the overlay is switched off regardless of the outcome.
        SetLoadOverlay(false);
    }

    private async Task SubmitRecurring()
    {
        if (RecurringRequest is null)
            return;

        var terminalPId = MerchantTerminalState.Value.SelectedMerchantTerminal?.PublicId;

        RecurringRequest.TerminalPId = terminalPId;

        RecurringRequest.CustomerPId = CustomerRequest
            ? CustomerState.Value.SelectedCustomer?.PublicId
            : RecurringRequest.CustomerPId;

        SetLoadOverlay(true);

        await LightboxRecurringPaymentInterop.Initiate(
            request: RecurringRequest,
            onRequestCompleted: OnRequestCompleted,
            setLoadOverlay: SetLoadOverlay);

        SetLoadOverlay(false);
    }

    /// <summary>
    /// The two overloads differ only by result type, so each interop's callback binds to its own
    /// one.
    /// </summary>
    private void OnRequestCompleted(HttpResult<InstallmentPayment> response)
    {
        if (!response.Succeeded)
            return;

        // Clearing both requests closes the drawer and drops the form data. This happens only on
        // success.
        IsOpen = false;
        StateHasChanged();
    }

    private void OnRequestCompleted(HttpResult<RecurringPayment> response)
    {
        if (!response.Succeeded)
            return;

        IsOpen = false;
        StateHasChanged();
    }

    private void SetLoadOverlay(bool load)
    {
        LoadOverlay = load;
        // The re-render is needed because the interop may invoke this outside the component's own
        // event handling.
        StateHasChanged();
    }
}
